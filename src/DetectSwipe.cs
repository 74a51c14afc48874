using UnityEngine;

/// <summary>
/// Reads the player's move from the keys, the gamepad stick or a mouse/touch drag. CubeController
/// calls GetDirection once a frame while the cube can move.
/// </summary>
public static class DetectSwipe {
	/// <summary>
	/// Drag lengths, as fractions of Screen.height: past the short one a drag gives a direction,
	/// past the long one it counts as a long swipe.
	/// </summary>
	const float shortDragFraction = 0.02f;
	const float longDragFraction = 0.1f;
	const float stickThreshold = 0.5f;

	static Vector3 pressPosition;
	static bool isPressed;
	static bool lastWasLong;

	public static Direction GetDirection() {
		lastWasLong = true;

		if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
			return Direction.up;
		if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
			return Direction.down;
		if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
			return Direction.left;
		if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
			return Direction.right;

		Direction stick = largerAxis(Input.GetAxis("ControllerX"), Input.GetAxis("ControllerY"), stickThreshold);
		if (stick != Direction.none)
			return stick;

		lastWasLong = false;
		// A press made on a frame when nobody asked (the cube could not move) starts the drag
		// where the pointer is first seen held.
		if (Input.GetMouseButtonDown(0) || (!isPressed && Input.GetMouseButton(0))) {
			pressPosition = Input.mousePosition;
			isPressed = true;
		}
		if (!Input.GetMouseButton(0)) {
			isPressed = false;
			return Direction.none;
		}

		Vector3 drag = Input.mousePosition - pressPosition;
		if (drag.magnitude <= shortDragFraction * Screen.height)
			return Direction.none;
		lastWasLong = drag.magnitude > longDragFraction * Screen.height;
		return largerAxis(drag.x, drag.y, 0f);
	}

	/// <summary>
	/// Whether the direction that GetDirection found last came from a key, the stick or a long
	/// drag.
	/// </summary>
	public static bool isLongSwipe() {
		return lastWasLong;
	}

	static Direction largerAxis(float x, float y, float threshold) {
		if (Mathf.Abs(x) <= threshold && Mathf.Abs(y) <= threshold)
			return Direction.none;
		if (Mathf.Abs(x) > Mathf.Abs(y))
			return x > 0 ? Direction.right : Direction.left;
		return y > 0 ? Direction.up : Direction.down;
	}
}
