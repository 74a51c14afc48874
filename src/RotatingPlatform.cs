/*
 * Alternates a platform between its origin rotation and one turned rotationAngle degrees about Y.
 * Each Move tweens toward the other pose and returns the tweener, or null if a move is already
 * running. Reset kills the tween and snaps back to the stored origin.
 */
using UnityEngine;
using DG.Tweening;
public class RotatingPlatform : IDynamicPlatform {
	private bool Moving = false;
	private bool atOrigin = true;
	Vector3 initRot;
	public float rotationAngle;
	public float moveSpeed;

	public override bool isMoving() {
		return Moving;
	}

	public override Tweener Move() {
		if (Moving) {
			return null;
		}
		Moving = true;
		Vector3 finalRot;
		if (atOrigin==true) {
			// The origin is captured at each outward move: Y at 90 with an angle of 45 turns to
			// 135, and the next Move returns to 90.
			initRot = transform.eulerAngles;
			finalRot = new Vector3(initRot.x, initRot.y+rotationAngle, initRot.z);
		}
		else {
			finalRot = initRot;

		}
		atOrigin = !atOrigin;
		Moving = true;

		return transform.DORotate(finalRot, moveSpeed, RotateMode.Fast).SetEase(Ease.InOutSine).OnComplete(()=>{Moving = false;});
	}
	public override void Reset() {
		// Resetting also snaps back mid-rotation, turning away or back, but only if the platform had
		// left its origin.
		if (atOrigin == false || Moving) {
			transform.DOKill();
			transform.rotation = Quaternion.Euler(initRot);
			Moving = false;
			atOrigin = true;
		}
	}
}
