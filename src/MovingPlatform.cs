using DG.Tweening;
using UnityEngine;

public class MovingPlatform : IDynamicPlatform
{
	bool Moving = false;
	public float finalPos;
	public float moveSpeed;

	bool atOrigin = true;
	float originY;

	public override bool isMoving()
	{
		return Moving;
	}

	public override Tweener Move()
	{
		// Returns null while a move is in progress, so a second press does not reverse direction
		// mid-way.
		if (Moving) return null;
		Moving = true;

		float target;

		// The target is relative to the current position, so each call alternates up and down by
		// finalPos, e.g. from y 2 with finalPos 3 it goes to 5, then back to 2.
		if (atOrigin)
		{
			originY = transform.position.y;
			target = transform.position.y + finalPos;
		}
		else
			target = transform.position.y - finalPos;

		atOrigin = !atOrigin;

		Moving = true;
		return transform.DOMoveY(target, moveSpeed).SetEase(Ease.InOutSine).OnComplete( () => {
			Moving = false;
		});
	}

	public override void Reset()
	{
		if (!atOrigin || Moving)
		{
		// Stops the running tween, rising or going back down, and snaps back to the height it had
		// before it rose.
		transform.DOKill();
		transform.position = new Vector3(transform.position.x, originY, transform.position.z);
		Moving = false;
		atOrigin = true;
		}
	}
}
