/*
 * Draws one level-select button as locked or with its earned stars, and passes clicks on unlocked
 * levels to GameUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {
    public int Number = 0;
    public GameObject[] starsDisplay;
    public GameObject lockIcon;
    public Text levelNumer;

    /// <summary>
    /// A level is unlocked when the saved current level is at least Number. Only one star object
    /// shows, at index stars - 1: 2 stars turns on starsDisplay[1], and 0 stars shows none.
    /// </summary>
    public void Set() {
        for(int i = 0; i < starsDisplay.Length; i++) {
            starsDisplay[i].SetActive(false);
        }
        levelNumer.text = Number + "";
        if ( LevelSaveData.GetInstance().GetCurrentLevel() >= Number ) {
            lockIcon.SetActive(false);
            levelNumer.gameObject.SetActive(true);
            int stars = LevelSaveData.GetInstance().GetStarsForLevel(Number);
            Debug.Log("level " + Number + " stars " + stars);
            if ( stars > 0 )
                starsDisplay[stars -1 ].SetActive(true);
        }
        else {
            lockIcon.SetActive(true);
            levelNumer.gameObject.SetActive(false);
        }
    }
    

    /// <summary>
    /// Locked levels ignore clicks, using the same test as Set.
    /// </summary>
    public void OnClick() {
        if(LevelSaveData.GetInstance().GetCurrentLevel() >= Number)
            GameUI.GetInstance().OnSelectLevel(Number);
    }
}
