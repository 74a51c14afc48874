/*
 * Keeps the last awakened component for GetInstance; ShowLeaderBoards opens Social's leaderboard
 * screen.
 */
using UnityEngine;

public class GameCenter : MonoBehaviour {
	static GameCenter mInstance;

	void Awake() {
		mInstance = this;
	}

	public static GameCenter GetInstance() {
		return mInstance;
	}

	public void ShowLeaderBoards() {
		Social.ShowLeaderboardUI();
	}
}
