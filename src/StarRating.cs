/*
 * Runs the level-complete panel. Show fires the animator, appends the level number to the label
 * and reveals one to three stars with a scale pop and sound at 1.0, 1.5 and 2.0 seconds. Hide
 * fires the animator and restores the label's base text after half a second. restorePending ties
 * the two together, so a Show inside that half second keeps the base text and the number is not
 * appended twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class StarRating : MonoBehaviour {
	public Text steps;
	public GameObject oneStar;
	public GameObject twoStar;
	public GameObject threeStar;
	public AudioClip starSound;
	public GameObject audioManager;
	Animator LevelOverAnimator;

	string originalText;
	bool restorePending;
	// Use this for initialization
	void Start () {
		LevelOverAnimator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void Show(int stars, int levelNumber) {
		// Base text is captured on each Show, unless Hide's restore is still pending: then it is
		// still held and the pending restore is dropped.
		if (!restorePending)
			originalText = steps.text;
		restorePending = false;
		LevelOverAnimator.SetTrigger("Show");
		// A base text B and level 3 give "B 3".
		steps.text = originalText + " " + levelNumber.ToString();
		oneStar.SetActive(false);
		twoStar.SetActive(false);
		threeStar.SetActive(false);
		StartCoroutine(animateStars(stars));
	}
	public void Hide() {
		LevelOverAnimator.SetTrigger("Hide");
		restorePending = true;
		StartCoroutine(changeTextToOriginal());
	}
	IEnumerator changeTextToOriginal() {
		yield return new WaitForSeconds(0.5f);
		if (restorePending)
			steps.text = originalText;
		restorePending = false;
	}
	/// <summary>
	/// A star count of 0 or 1 still shows one star, and any count above 3 shows three.
	/// </summary>
	IEnumerator animateStars(int stars) {
		yield return new WaitForSeconds(1f);
		oneStar.SetActive(true);
		// Each star starts at double size and shrinks to normal over 0.3 seconds.
		oneStar.transform.localScale = new Vector3(2f, 2f, 2f);
		oneStar.transform.DOScale(1f, 0.3f);
		AudioSource.PlayClipAtPoint(starSound, audioManager.transform.position);
		yield return new WaitForSeconds(0.5f);
		if (stars>1) {
			twoStar.SetActive(true);
			twoStar.transform.localScale = new Vector3(2f, 2f, 2f);
			twoStar.transform.DOScale(1f, 0.3f);
			AudioSource.PlayClipAtPoint(starSound, audioManager.transform.position);
		}
		yield return new WaitForSeconds(0.5f);
		if (stars>2) {
			threeStar.SetActive(true);
			threeStar.transform.localScale = new Vector3(2f, 2f, 2f);
			threeStar.transform.DOScale(1f, 0.3f);
			AudioSource.PlayClipAtPoint(starSound, audioManager.transform.position);
		}
	}
}
