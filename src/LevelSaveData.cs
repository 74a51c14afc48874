using UnityEngine;

/// <summary>
/// The player's progress and settings, read from and written to PlayerPrefs on every call, so a
/// rebuilt scene finds what was saved.
/// </summary>
public class LevelSaveData : MonoBehaviour {
	static LevelSaveData mInstance;

	void Awake() {
		mInstance = this;
	}

	public static LevelSaveData GetInstance() {
		return mInstance;
	}

	/// <summary>
	/// The highest unlocked level number, 1 at first.
	/// </summary>
	public int GetCurrentLevel() {
		return PlayerPrefs.GetInt("currentLevel", 1);
	}

	public void SetCurrentLevel(int level) {
		PlayerPrefs.SetInt("currentLevel", level);
	}

	public int GetStarsForLevel(int level) {
		return PlayerPrefs.GetInt("level" + level + "Stars", 0);
	}

	/// <summary>
	/// Saves the stars only when better than the saved ones, and adds the difference to the score.
	/// </summary>
	public void SetStarsForLevel(int level, int stars) {
		int saved = GetStarsForLevel(level);
		if (stars <= saved)
			return;
		PlayerPrefs.SetInt("level" + level + "Stars", stars);
		PlayerPrefs.SetInt("score", GetScore() + stars - saved);
	}

	/// <summary>
	/// The sum of the saved stars of all levels.
	/// </summary>
	public int GetScore() {
		return PlayerPrefs.GetInt("score", 0);
	}

	public bool GetSound() {
		return PlayerPrefs.GetInt("sound", 1) == 1;
	}

	public void SetSound(bool on) {
		PlayerPrefs.SetInt("sound", on ? 1 : 0);
	}

	/// <summary>
	/// 0 until OnRate, then 1.
	/// </summary>
	public int GetHasRated() {
		return PlayerPrefs.GetInt("hasRated", 0);
	}

	public void OnRate() {
		PlayerPrefs.SetInt("hasRated", 1);
	}

	public void SkipRateQuestionOnLevel(int level) {
		PlayerPrefs.SetInt("skipRateQuestionOn", level);
	}

	public int GetSkipRateQuestionOn() {
		return PlayerPrefs.GetInt("skipRateQuestionOn", 0);
	}

	public bool GetHasPlayedTutorial() {
		return PlayerPrefs.GetInt("hasPlayedTutorial", 0) == 1;
	}

	public void SetHasPlayedTutorial(bool played) {
		PlayerPrefs.SetInt("hasPlayedTutorial", played ? 1 : 0);
	}

	/// <summary>
	/// A value of Localization.Languages, 0 (English) at first.
	/// </summary>
	public int GetCurrentLanguageId() {
		return PlayerPrefs.GetInt("currentLanguageId", 0);
	}

	public void SetCurrentLanguageId(int languageId) {
		PlayerPrefs.SetInt("currentLanguageId", languageId);
	}
}
