/*
 * A row of options with a highlight that slides to the chosen one and reports its index through
 * changeValueEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[System.Serializable]
public class ToggleEvent:UnityEngine.Events.UnityEvent<int>
{

}

public class CustomToggle : MonoBehaviour {

	public int currentSelection;
	public GameObject[] options;
	public ToggleEvent changeValueEvent;
	public GameObject selectionBackground;
	Tweener moveSelectionBakground;
	float moveDuration = 0.2f;

	/// <summary>
	/// Places the highlight at once, by world position, and raises no event. The index must lie
	/// within options.
	/// </summary>
	public void SetStartingOptions(int index)
	{
		currentSelection = index;
		selectionBackground.transform.position = options[currentSelection].transform.position;
	}



	public void OnChangeSelection(int selectionValue)
	{
		currentSelection = selectionValue;

		// Kills the running slide first, so a quick second pick does not compete with it.
		if (moveSelectionBakground != null)
		moveSelectionBakground.Kill();
	
		moveSelectionBakground = selectionBackground.transform.DOLocalMove(options[currentSelection].transform.localPosition, moveDuration).SetEase(Ease.OutCirc);

		if (changeValueEvent != null)
		changeValueEvent.Invoke(currentSelection);
	}

}
