/*
 * Opens and closes the language popup and applies the saved or chosen language to every localised
 * text found at start.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class LanguageOptionsUI : MonoBehaviour {
    bool isShowingOptions;
    public GameObject Options;
    public Image optionsBg;
    public Transform optionsBox;
    public CustomToggle toggleOption;

    /// <summary>
    /// Filled once in Start. FindObjectsOfType returns only active objects present then, so texts
    /// created or activated later are not updated by OnSetLanguage.
    /// </summary>
    Localization[] allTexts;
	// Use this for initialization
	void Start () {
        Options.SetActive(false);

        allTexts = FindObjectsOfType<Localization>();
        foreach ( Localization l in allTexts ) {
            l.OnSetLanguage((Localization.Languages)LevelSaveData.GetInstance().GetCurrentLanguageId());
        }
	}
	
	

    public void ShowOptions() {
        // The flag turns repeated taps into no-ops while the popup is open. Opening resets colour,
        // scale and alpha before the grow, and the toggle is set from the saved language only
        // after the grow finishes.
        if ( !isShowingOptions ) {
            isShowingOptions = true;
            // A close still running would deactivate the popup when its shrink completes.
            optionsBox.DOKill();
            Options.SetActive(true);
            optionsBg.color = new Color(0, 0, 0, 0);
            optionsBox.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            optionsBox.GetComponent<Image>().color = new Color(1, 1, 1, 0);

            optionsBox.GetComponent<Image>().DOFade(1.0f, 0.2f).SetEase(Ease.OutSine);
            optionsBox.DOScale(1.0f, 0.2f).SetEase(Ease.OutSine).OnComplete(() => {
                                                                              toggleOption.SetStartingOptions(LevelSaveData.GetInstance().GetCurrentLanguageId());
                                                                          });

        }
    }

    /// <summary>
    /// The popup is deactivated only in the shrink's completion callback.
    /// </summary>
    public void HideOptions() {
        if ( isShowingOptions ) {
            isShowingOptions = false;
            optionsBox.GetComponent<Image>().DOFade(0.0f, 0.2f).SetEase(Ease.InSine);
            optionsBox.DOScale(0.5f, 0.2f).SetEase(Ease.InSine).OnComplete(() => { Options.SetActive(false); });
        }
    }

    /// <summary>
    /// Saves the id first, then applies it to every cached text.
    /// </summary>
    public void OnSetLanguage(int languageId) {
        LevelSaveData.GetInstance().SetCurrentLanguageId(languageId);
        foreach ( Localization l in allTexts ) {
            l.OnSetLanguage((Localization.Languages)languageId);
        }
    }
}
