/*
 * Moves the player cube into and out of the level along Y with DOTween, keeping movement disabled
 * while it is in flight, and exposes itself through a static instance. spawnPlayer finds the
 * object tagged Respawn and places the cube 18 units above it. A coroutine then tweens the cube
 * down, plays a landing sound, snaps it onto the spot and enables movement. HidePlayer lifts the
 * cube 25 units and then deactivates it. MovePlayerToIntro picks a target height from the
 * orientation reported by MultiplatformSupport.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PlayerSpawner : MonoBehaviour {
	public CubeController player;
	public AudioClip cubeFallingSound;
	private static PlayerSpawner mInstance = null;
	public static PlayerSpawner GetInstance() 
	{
		return mInstance;
	}
	void Awake() 
	{
		mInstance = this;
	}
	public void Deactivate() {
		player.DisableMovement();
		player.gameObject.SetActive(false);
	}
	// Use this for initialization
	void Start () {
		player.DisableMovement();
		// Start parks the cube 15 units above its scene position with movement off.
		player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y+15f, player.transform.position.z);
	}
	public void MovePlayerToIntro() {
		player.DisableMovement();
		if (MultiplatformSupport.GetInstance().GetIsLandscape()) {
			player.gameObject.transform.DOMoveY(32.3f,4f).SetEase(Ease.InOutSine);
		}
		else {
			player.gameObject.transform.DOMoveY(34f,4f).SetEase(Ease.InOutSine);
		}
	}
	public void HidePlayer(float moveDuration) {
		player.DisableMovement();
		StartCoroutine(movePlayerUp(moveDuration));
	}
	public void spawnPlayer(float moveDuration) {

		Debug.Log("resetting player");
		// Without a Respawn-tagged object, the method returns and leaves the player untouched.
		if (GameObject.FindGameObjectWithTag("Respawn") == null) {
			return;
		}
		Vector3 spawnPos = GameObject.FindGameObjectWithTag("Respawn").transform.position;
		// The cube rests 0.7 above the marker; a marker at y 3 gives a resting height of 3.7 and a
		// drop starting at 21.7.
		spawnPos = new Vector3(spawnPos.x, spawnPos.y+0.2f+0.5f, spawnPos.z);
		player.transform.position = new Vector3(spawnPos.x, spawnPos.y+18f, spawnPos.z);
		player.transform.rotation = Quaternion.identity;
		player.gameObject.SetActive(true);
		player.Reset();
		player.DisableMovement();
		StartCoroutine(movePlayerDown(spawnPos.y, moveDuration));
	}
	IEnumerator movePlayerUp(float moveDuration) {
		// The tween's completion handle is not yielded; the fixed wait of the same duration is
		// what delays deactivation.
		player.gameObject.transform.DOMoveY(player.gameObject.transform.position.y+25f, moveDuration).SetEase(Ease.InSine).WaitForCompletion();
		yield return new WaitForSeconds(moveDuration);
		player.gameObject.SetActive(false);
		yield return null;
	}
	IEnumerator movePlayerDown(float finalY, float moveDuration) {
		player.gameObject.transform.DOMoveY(finalY, moveDuration).SetEase(Ease.OutSine).WaitForCompletion();
		yield return new WaitForSeconds(moveDuration);


		AudioSource.PlayClipAtPoint(cubeFallingSound, player.transform.position);
		// Re-reads the Respawn object, which must still exist, and snaps x, y and z onto the
		// resting spot before enabling movement.
		Vector3 spawnPos = GameObject.FindGameObjectWithTag("Respawn").transform.position;
		spawnPos = new Vector3(spawnPos.x, spawnPos.y+0.2f+0.5f, spawnPos.z);
		player.transform.position = new Vector3(spawnPos.x, spawnPos.y, spawnPos.z);
		player.EnableMovement();



	}
	/// <summary>
	/// Plays the clip four times at volumes 1, 0.5, 0.3 and 0.1, at 0.8, 1.5, 1.9 and 2.0 seconds
	/// after start.
	/// </summary>
	IEnumerator playCubeFallingSound() {
		
		yield return new WaitForSeconds(0.8f);
		AudioSource.PlayClipAtPoint(cubeFallingSound, player.transform.position, 1f);
		yield return new WaitForSeconds(0.7f);
		AudioSource.PlayClipAtPoint(cubeFallingSound, player.transform.position, 0.5f);
		yield return new WaitForSeconds(0.4f);
		AudioSource.PlayClipAtPoint(cubeFallingSound, player.transform.position, 0.3f);
		yield return new WaitForSeconds(0.1f);
		AudioSource.PlayClipAtPoint(cubeFallingSound, player.transform.position, 0.1f);
	}
}
