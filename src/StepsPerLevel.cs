using UnityEngine;

/// <summary>
/// Counts the steps of the level being played; every change is shown through GameUI.UpdateSteps.
/// </summary>
public class StepsPerLevel : MonoBehaviour {
	int steps;

	public void Reset() {
		steps = 0;
		GameUI.GetInstance().UpdateSteps(steps);
	}

	public void TakeAStep() {
		steps++;
		GameUI.GetInstance().UpdateSteps(steps);
	}

	public void UndoStep() {
		if (steps > 0)
			steps--;
		GameUI.GetInstance().UpdateSteps(steps);
	}

	public int GetSteps() {
		return steps;
	}
}
