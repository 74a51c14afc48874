using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level banner: fades the level's number in, holds it, and fades it out.
/// </summary>
public class LevelUI : MonoBehaviour {
	public Text levelText;
	const float fadeDuration = 0.5f;
	const float holdDuration = 1.0f;

	void Start() {
		setAlpha(0f);
	}

	public IEnumerator UpdateLevel(int level) {
		levelText.text = "Level " + level;
		for (float t = 0f; t < fadeDuration; t += Time.deltaTime) {
			setAlpha(t / fadeDuration);
			yield return null;
		}
		setAlpha(1f);
		yield return new WaitForSeconds(holdDuration);
		for (float t = 0f; t < fadeDuration; t += Time.deltaTime) {
			setAlpha(1f - t / fadeDuration);
			yield return null;
		}
		setAlpha(0f);
	}

	void setAlpha(float alpha) {
		Color c = levelText.color;
		levelText.color = new Color(c.r, c.g, c.b, alpha);
	}
}
