using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Starts the levels, each shown alone under its own root, and scores them when the cube reaches
/// the exit. Level numbers start at 1; levelData is indexed from 0.
/// </summary>
public class LevelManager : MonoBehaviour {
	public levelData[] levelData;
	/// <summary>
	/// How long the cube takes to drop in at a level's start and to lift away at its end.
	/// </summary>
	const float playerMoveDuration = 1.0f;

	int currentLevel;
	static LevelManager mInstance;

	void Awake() {
		mInstance = this;
	}

	public static LevelManager GetInstance() {
		return mInstance;
	}

	void Start() {
		foreach (levelData l in levelData)
			l.level.SetActive(false);
		currentLevel = Math.Min(LevelSaveData.GetInstance().GetCurrentLevel(), levelData.Length);
		StartCoroutine(opening());
	}

	IEnumerator opening() {
		yield return StartCoroutine(GameUI.GetInstance().ShowLogo());
		GameUI.GetInstance().ShowGameIntro();
	}

	public void JumpToLevel(int levelNumber) {
		StartCoroutine(startLevel(levelNumber));
	}

	public void ResetLevel() {
		StartCoroutine(startLevel(currentLevel));
	}

	public void OnStartNextLevel() {
		if (currentLevel >= levelData.Length)
			GameUI.GetInstance().OnWorldOver();
		else
			StartCoroutine(startLevel(currentLevel + 1));
	}

	/// <summary>
	/// The HUD shows only once the cube has landed, which also brings it back after GameUI.OnReset
	/// hides it.
	/// </summary>
	IEnumerator startLevel(int levelNumber) {
		currentLevel = levelNumber;
		int index = levelNumber - 1;
		for (int i = 0; i < levelData.Length; i++)
			levelData[i].level.SetActive(i == index);
		GameUI.GetInstance().ChangeSprite(index, levelData.Length);
		foreach (MoveButton b in levelData[index].level.GetComponentsInChildren<MoveButton>())
			b.Reset();
		StartCoroutine(GameUI.GetInstance().UpdateLevel(levelNumber));

		PlayerSpawner.GetInstance().spawnPlayer(playerMoveDuration);
		yield return new WaitForSeconds(playerMoveDuration);

		GameUI.GetInstance().ShowHud();
		if (!LevelSaveData.GetInstance().GetHasPlayedTutorial())
			GameUI.GetInstance().ShowTutorial();
	}

	/// <summary>
	/// CubeController calls this every frame while the cube stands on the exit. HidePlayer disables
	/// the cube's movement, and CubeController.Update returns early from then until the next spawn,
	/// so the rest runs once per completion.
	/// </summary>
	public void OnLevelOver(int steps) {
		PlayerSpawner.GetInstance().HidePlayer(playerMoveDuration);

		int stars = starsForSteps(levelData[currentLevel - 1], steps);
		LevelSaveData save = LevelSaveData.GetInstance();
		save.SetStarsForLevel(currentLevel, stars);
		save.SetCurrentLevel(Math.Max(save.GetCurrentLevel(), currentLevel + 1));
		save.SetHasPlayedTutorial(true);

		GameUI.GetInstance().HideTutorial();
		GameUI.GetInstance().HideHud();
		GameUI.GetInstance().ShowLevelCompleteStats(stars, currentLevel);
	}

	static int starsForSteps(levelData level, int steps) {
		if (steps <= level.threeStarSteps)
			return 3;
		if (steps <= level.twoStarSteps)
			return 2;
		if (steps <= level.oneStarSteps)
			return 1;
		return 0;
	}

	/// <summary>
	/// Hides the level being played and the cube (GameUI.OnShowMainMenu).
	/// </summary>
	public void HideLevel() {
		levelData[currentLevel - 1].level.SetActive(false);
		PlayerSpawner.GetInstance().Deactivate();
	}

	/// <summary>
	/// Three stars per level.
	/// </summary>
	public int GetTotalStars() {
		return levelData.Length * 3;
	}

	public int GetCurrentLevelThreeStarSteps() {
		return levelData[currentLevel - 1].threeStarSteps;
	}

	public int GetCurrentLevelTwoStarsSteps() {
		return levelData[currentLevel - 1].twoStarSteps;
	}
}
