/*
 * Teleports the player cube between linked portals. A cube entering a portal that is neither
 * animating nor marked as an exit shrinks and sinks, reappears at exitPortal, grows and rises, and
 * then Commands is told and movement resumes. The destination is marked as an exit so that the
 * cube arriving there does not trigger it straight back. That mark clears when the cube leaves the
 * trigger while neither portal is animating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Portal : MonoBehaviour {
	public AudioClip enterSound;
	public AudioClip exitSound;
	public bool isExit;
	public bool isAnimating;
	public Portal exitPortal;
	void Start () {
		
	}
	void SetAsExit() {
		isExit = true;
	}
	void OnTriggerEnter (Collider other) {
		if (!isAnimating && !isExit) {
			// The collider must be a child of the cube; its parent is where CubeController is
			// looked up.
			CubeController controller = other.transform.parent.GetComponent<CubeController>();
			if (controller != null) {
				Debug.Log("object has cube controller");
				StartCoroutine(portalEnter(controller));
			}
		}
	}
	void OnTriggerExit(Collider other) {
		// Reads exitPortal, so it must be assigned even on a portal that only acts as an exit.
		if (!isAnimating && !exitPortal.isAnimating) {
			isExit = false;
		}
	}

	public IEnumerator portalEnter(CubeController controller) {
		AudioSource.PlayClipAtPoint(enterSound, transform.position);
		yield return StartCoroutine(portalAnimation(controller, exitPortal));	
	}

	IEnumerator portalAnimation(CubeController controller, Portal exitPortal) {
		Debug.Log("portal animation started");
		isAnimating = true;
		// Left by a teleport, as an undo leaves an exit, this portal is an entrance again.
		isExit = false;
		//disable controller;
		controller.DisableMovement();
		exitPortal.SetAsExit();

		// Only the x scale is saved, so the cube is assumed to be uniformly scaled.
		var scale = controller.transform.localScale.x;
		controller.transform.DOScale(0.4f, 0.5f);
		yield return controller.transform.DOMoveY(controller.transform.position.y-1f, 0.5f).WaitForCompletion();
		// The cube appears 0.5 below the exit portal and then rises 1, ending 0.5 above it.
		controller.transform.position = new Vector3(exitPortal.transform.position.x, exitPortal.transform.position.y - 0.5f, exitPortal.transform.position.z);
		controller.transform.DOScale(scale, 0.5f);
		AudioSource.PlayClipAtPoint(exitSound, exitPortal.transform.position);
		yield return controller.transform.DOMoveY(controller.transform.position.y+1f, 0.5f).WaitForCompletion();
		Commands.GetInstance().PortalActivatedThisTurn(exitPortal);
		controller.EnableMovement();
		isAnimating = false;
	}
}
