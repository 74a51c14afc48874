/*
 * Slides the pause menu vertically over one second with an ease-out, showing it at height -
 * height/15 and hiding it at height + height/5 (1008 and 1296 on a 1080-high screen).
 */
using UnityEngine;
using DG.Tweening;

public class PauseUI : MonoBehaviour {
	public Transform pauseMenu;
	// Use this for initialization
	void Start () {
	}
	public void ShowPause() {
		pauseMenu.DOMoveY(Screen.height-Screen.height/15, 1f).SetEase(Ease.OutQuint);
	}
	public void HidePause() {
		pauseMenu.DOMoveY(Screen.height+Screen.height/5, 1f).SetEase(Ease.OutQuint);
	}
}
