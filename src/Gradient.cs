/*
 * Serializable top, middle and bottom colors plus a middle position.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Gradient {
	public Color colorTop;
	public Color colorMid;
	public Color colorBot;
	/// <summary>
	/// Inspector shows middle as a 0.1–0.99 slider.
	/// </summary>
	[Range(0.1f, 0.99f)]
	public float middle;
}
