/*
 * Slides the in-level HUD on and off screen with DOTween and keeps its step counter and star icons
 * matched to the current level's star thresholds. In landscape the whole object moves as one. In
 * portrait the steps text, the reset, home and undo buttons and the star backgrounds animate
 * separately, using a position and a scale captured in Start. ShowHud restores the stars that
 * RemoveStar faded out, so every shown HUD starts with full stars.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class HudUIAnimations : MonoBehaviour {
    public Image resetButton;
    public Image undoButton;
    public Image homeButton;
    public Text stepsText;
    public Image[] starsBg;
    public Image[] stars;
    /// <summary>
    /// Captured in Start only in portrait, where ShowHud uses them as return targets; in landscape
    /// they stay 0 and are not read.
    /// </summary>
    float StarsStartScale = 0.0f;
    float StepsStartY = 0.0f;
    
    void Start() {
        if ( MultiplatformSupport.GetInstance().GetIsLandscape() ) {
            // Parks the HUD one fifteenth of the screen height below the bottom edge; ShowHud
            // tweens it to the same distance above.
            transform.position = new Vector3(Screen.width / 2, -Screen.height / 15, transform.position.z);
        }
        else {
            StarsStartScale = starsBg[0].transform.localScale.x;
            StepsStartY = stepsText.transform.position.y;
            // Screen positions use integer division. The steps text goes just above the top edge,
            // reset and home are centred at the reset button's height, undo goes below the bottom
            // edge, and the star backgrounds shrink to zero until ShowHud.
            stepsText.transform.position = new Vector3(Screen.width / 2, Screen.height + Screen.height / 15, stepsText.transform.position.z);
            resetButton.transform.position = new Vector3(Screen.width / 2, resetButton.transform.position.y, resetButton.transform.position.z);
            homeButton.transform.position = new Vector3(Screen.width / 2, resetButton.transform.position.y, resetButton.transform.position.z);
            undoButton.transform.position = new Vector3(Screen.width / 2, -Screen.height / 15, transform.position.z);

            foreach ( Image s in starsBg )
                s.transform.localScale = Vector3.zero;
        }
    }

    public void ShowHud() {
        if ( MultiplatformSupport.GetInstance().GetIsLandscape() ) {
            transform.DOMoveY(Screen.height / 15, 0.5f).SetEase(Ease.OutSine);
            foreach ( Image s in stars ) {
                s.color = new Color(s.color.r, s.color.g, s.color.b, 1);
                s.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        else {
            stepsText.transform.DOMoveY(StepsStartY, 0.5f).SetEase(Ease.OutSine);
            resetButton.DOFade(0.6f, 0.3f).SetDelay(0.2f);
            homeButton.DOFade(0.6f, 0.3f).SetDelay(0.2f);
            // Reset and home spread to a quarter of the screen width either side of centre, after
            // their fade has begun.
            resetButton.transform.DOMoveX(-Screen.width / 4 + Screen.width / 2, 0.5f).SetDelay(0.3f);
            homeButton.transform.DOMoveX(Screen.width / 4 + Screen.width / 2, 0.5f).SetDelay(0.3f);
            undoButton.transform.DOMoveY(Screen.height / 15, 0.5f).SetEase(Ease.OutSine);

            foreach ( Image s in stars ) {
                s.color = new Color(s.color.r, s.color.g, s.color.b, 1);
                s.transform.localScale = new Vector3(1, 1, 1);
            }

            foreach ( Image s in starsBg ) {
                s.transform.DOScale(StarsStartScale, 0.2f).SetDelay(0.3f);
            }
        }
    }

    public void HideHud() {
        if ( MultiplatformSupport.GetInstance().GetIsLandscape() ) {
            transform.DOMoveY(-Screen.height / 15, 0.5f).SetEase(Ease.OutSine);
        }
        else {
            resetButton.DOFade(0, 0.3f);
            homeButton.DOFade(0, 0.3f);
            resetButton.transform.DOMoveX(Screen.width / 2, 0.5f);
            homeButton.transform.DOMoveX(Screen.width / 2, 0.5f);
            undoButton.transform.DOMoveY(-Screen.height / 15, 0.5f).SetEase(Ease.OutSine);
            stepsText.transform.DOMoveY(Screen.height + Screen.height / 15, 0.5f).SetEase(Ease.InSine).SetDelay(0.3f);
            foreach ( Image s in starsBg ) {
                s.transform.DOScale(0.0f, 0.2f).SetDelay(0.3f);
            }
        }
    }

    /// <summary>
    /// Shows the next threshold still reachable. With three-star at 5 and two-star at 8, step 4
    /// shows "4 / 5", step 6 shows "6 / 8", and step 9 shows just "9".
    /// </summary>
    public void UpdateSteps(int step) {
        int three = LevelManager.GetInstance().GetCurrentLevelThreeStarSteps();
        int two = LevelManager.GetInstance().GetCurrentLevelTwoStarsSteps();
        if ( step > two )
            stepsText.text = step.ToString();
        else if ( step > three )
            stepsText.text = step.ToString() + " / " + two.ToString();
        else
            stepsText.text = step.ToString() + " / " + three.ToString();
    }

    /// <summary>
    /// Above the two-star count it fades stars[1], and between the two counts it fades stars[0]. At
    /// or below the three-star count nothing fades.
    /// </summary>
    public void RemoveStar(int stepsTaken) {
        if ( stepsTaken > LevelManager.GetInstance().GetCurrentLevelTwoStarsSteps() ) {
            stars[1].transform.DOScale(2.0f, 0.3f);
            stars[1].DOFade(0.0f, 0.3f);
        }
        else if ( stepsTaken > LevelManager.GetInstance().GetCurrentLevelThreeStarSteps() ) {
            stars[0].transform.DOScale(2.0f, 0.3f);
            stars[0].DOFade(0.0f, 0.3f).SetDelay(0.2f);
        }
    }
}
