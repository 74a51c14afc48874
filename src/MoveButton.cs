using System.Collections;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class MoveButton : MonoBehaviour {

	public IDynamicPlatform[] blockPositions;
	bool buttonPressed = false;
	public AudioClip switchSound;
	            
	void OnTriggerEnter(Collider other) {
		CubeController controller = other.transform.parent.GetComponent<CubeController>();
		Pressed(controller);
	}

	public void Pressed(CubeController controller)
	{
		if (!buttonPressed)
		{
			Debug.Log("button trigger entered");
			AudioSource.PlayClipAtPoint(switchSound, transform.position);
			if (controller != null)
			{
				Debug.Log("object has cube controller");
				StartCoroutine(moveBlocksToPositions(controller));	
			}
			// Set even when there is no controller, so the switch stays pressed until Reset
			// because the coroutine that clears it never runs.
			buttonPressed = true;
		}
	}

	IEnumerator moveBlocksToPositions(CubeController controller)
	{
		Debug.Log ("block movement started");
		// Only input is blocked here; freezing the player's position is left until the platforms
		// have finished moving.
		controller.DisableMovementOnly(); // called before activation of blocks because we don't need to freeze player position temporarily
										  // just block movement. save freeze for after block movement is complete.
		Tweener finalTween = null;
		// Platforms start 0.2s apart in array order; the wait below covers only the last one's
		// tween.
		foreach (IDynamicPlatform b in blockPositions)
		{
			finalTween = b.Move();
			yield return new WaitForSeconds(0.2f);
		}

		// finalTween is null when the array is empty or the last platform was already moving, and
		// then there is no wait for completion.
		if (finalTween != null)
		{
			yield return finalTween.WaitForCompletion();
		}
		// after block movement is complete enable movement like this:
		Commands.GetInstance().ButtonActivatedThisTurn(this);
		controller.EnableMovementOnly(); // block movement enabled seperately from Freeze()
		buttonPressed = false;
	}

	public void Reset()
	{
		StopAllCoroutines();
		buttonPressed = false;
		foreach (IDynamicPlatform b in blockPositions)
		{
			if (b != null)
				b.Reset();
		}
	}
}
