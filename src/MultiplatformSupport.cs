/*
 * Detects the screen orientation once in Awake and makes this component available through a static
 * instance that other scripts read. Start frames the main camera for that orientation, and Update
 * watches six input axes to decide whether a gamepad is in use. Orientation is never checked again
 * after Awake, and the gamepad flag, once set, is never cleared.
 */
using UnityEngine;
 
public class MultiplatformSupport : MonoBehaviour {
	private bool isLandscape; 
	private bool isGamepadConnected = false;
	public Camera mainCam;
	/// <summary>
	/// Set by the most recent Awake, so GetInstance returns null until some instance has awoken.
	/// </summary>
	private static MultiplatformSupport mInstance; 

	// Use this for initialization
	void Awake() {
		mInstance = this;
		// A square screen counts as portrait.
		if (Screen.width>Screen.height) {
			isLandscape = true;
		}
		else {
			isLandscape = false;
		}
	}
	public static MultiplatformSupport GetInstance() {
		return mInstance;
	}
	public bool GetIsLandscape() {
		return isLandscape;
	}
	// Use this for initialization
	void Start () {
		if (isLandscape) {
			// Orthographic size is half the visible height, so landscape shows 14 world units
			// vertically and portrait shows 18.
			mainCam.orthographicSize = 7f;
			mainCam.transform.localPosition = new Vector3(mainCam.transform.localPosition.x, -1.76f, mainCam.transform.localPosition.z);
		} 
		else {
			mainCam.orthographicSize = 9f;
			mainCam.transform.localPosition = new Vector3(mainCam.transform.localPosition.x, 0f, mainCam.transform.localPosition.z);
		}
	}

	// Update is called once per frame
	void Update () {
		// Polling stops once a gamepad has been detected.
		if (!isGamepadConnected) {
			// Only a fractional reading counts. For example, 0.37 on any of the six axes sets the
			// flag, while an exact -1, 0 or 1 does not.
			if (Input.GetAxis("ControllerX")!=1f && Input.GetAxis("ControllerX")!=-1f && Input.GetAxis("ControllerX")!=0f) {
				isGamepadConnected = true;
			}
			if (Input.GetAxis("ControllerY")!=1f && Input.GetAxis("ControllerY")!=-1f && Input.GetAxis("ControllerY")!=0f) {
				isGamepadConnected = true;
			}
			if (Input.GetAxis("WindowsRightStickX")!=1f && Input.GetAxis("WindowsRightStickX")!=-1f && Input.GetAxis("WindowsRightStickX")!=0f) {
				isGamepadConnected = true;
			}
			if (Input.GetAxis("WindowsRightStickY")!=1f && Input.GetAxis("WindowsRightStickY")!=-1f && Input.GetAxis("WindowsRightStickY")!=0f) {
				isGamepadConnected = true;
			}
			if (Input.GetAxis("MacRightStickX")!=1f && Input.GetAxis("MacRightStickX")!=-1f && Input.GetAxis("MacRightStickX")!=0f) {
				isGamepadConnected = true;
			}
			if (Input.GetAxis("MacRightStickY")!=1f && Input.GetAxis("MacRightStickY")!=-1f && Input.GetAxis("MacRightStickY")!=0f) {
				isGamepadConnected = true;
			}
		}
	}
	public bool isGamePadConnected() {
		return isGamepadConnected;
	}
}
