/*
 * Coordinates the game's screen flow. In Awake it picks the landscape or portrait version of each
 * UI panel, and its button handlers then call those panels, the level manager, the save data and
 * camera moves. Sequences such as the intro, opening a level, returning home and continuing run as
 * coroutines. Each tweens the camera's Y position with DOTween and waits for the tween's length
 * before calling the next system. One instance is kept in a static field for other scripts to
 * reach. Shared state includes the chosen world, the last completed level and a flag that holds
 * back the star rating while the rate prompt is open.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class GameUI : MonoBehaviour {
    public LevelUI mobileLevelUI;
    public LevelUI PCLevelUI;
    /// <summary>
    /// Set in Awake to the landscape or portrait variant, like starRating, hudUI, mainMenu and
    /// levelSelectionPages. Every later call on these fields goes to the variant chosen there.
    /// </summary>
    LevelUI levelUI;
    /// <summary>
    /// Set in Awake and returned by GetInstance; an instance that wakes later replaces it.
    /// </summary>
    static GameUI mInstance;

    public Animator GameOverAnimator;

    public StarRating PCStarRating;
    public StarRating mobileStarRating;
    StarRating starRating;
    public GameObject rateUs;
    public MainMenuAnimations mainMenuMobile;
    public MainMenuAnimations mainMenuPC;
    MainMenuAnimations mainMenu;

    public HudUIAnimations mobileHudUI;
    public HudUIAnimations pcHudUI;
    HudUIAnimations hudUI;

    public Animator ControllerTutorial;
    public Animator PCtutorial;
    public Animator Mobiletutorial;
   
    /// <summary>
    /// Set only by OnChangeWorld from the page control. It is passed to the main menu when showing
    /// level selection, starting a level or hiding the menu, so it stays 0 until a page change is
    /// reported.
    /// </summary>
    int currentWorld;
    int currentSpriteNumber;
    public Transform cam;
    public BgColor bg;
    public GameObject logo;
    /// <summary>
    /// Set by the five-second timer or by LogoClick, whichever comes first; nothing here sets it
    /// back to false.
    /// </summary>
    bool hideLogo;
    public AudioClip transition2;
    public GameObject audioManager;
    public PageControls PCLevelSelectionPages;
    public PageControls MobleLevelSelectionPages;
    PageControls levelSelectionPages;
    public GameObject virtualPointer;
    /// <summary>
    /// While true, waitForRateUs holds back the star rating; Rate and RateLater clear it.
    /// </summary>
    bool showRateUs;
    /// <summary>
    /// Last level passed to ShowLevelCompleteStats, which RateLater records as the level where the
    /// question was skipped.
    /// </summary>
    int mLevelNumber;

    public CustomToggle soundToggleMobile;
    public CustomToggle soundTogglePC;


    public GameObject GameCompleteRateButton;
	/// <summary>
	/// Awake runs before any Start, so the variant fields are chosen before Start, Update or any
	/// button handler reads them. Tutorials start hidden, and Update and ShowTutorial turn on the
	/// matching one.
	/// </summary>
	void Awake () {
		mInstance = this;

        PCtutorial.gameObject.SetActive(false);
        ControllerTutorial.gameObject.SetActive(false);
        Mobiletutorial.gameObject.SetActive(false);

        // Landscape uses the PC panels and the virtual pointer, otherwise the mobile panels. The
        // unused star rating, HUD, main menu and page control are deactivated; neither LevelUI
        // object is touched.
        if ( MultiplatformSupport.GetInstance().GetIsLandscape() ) {
            starRating = PCStarRating;
            mobileStarRating.gameObject.SetActive(false);

            levelUI = PCLevelUI;

            hudUI = pcHudUI;
            mobileHudUI.gameObject.SetActive(false);
            pcHudUI.gameObject.SetActive(true);

            mainMenu = mainMenuPC;
            mainMenuMobile.gameObject.SetActive(false);
            levelSelectionPages = PCLevelSelectionPages;
            MobleLevelSelectionPages.gameObject.SetActive(false);

            virtualPointer.SetActive(true);
        }
        else {
            starRating = mobileStarRating;
            PCStarRating.gameObject.SetActive(false);

            levelUI = mobileLevelUI;

            hudUI = mobileHudUI;

            mobileHudUI.gameObject.SetActive(true);
            pcHudUI.gameObject.SetActive(false);

            mainMenu = mainMenuMobile;
            mainMenuPC.gameObject.SetActive(false);
            levelSelectionPages = MobleLevelSelectionPages;
            PCLevelSelectionPages.gameObject.SetActive(false);

            virtualPointer.SetActive(false);
        }
        GameCompleteRateButton.SetActive(false);

	}

    public static GameUI GetInstance() {
        return mInstance;
    }

    void Start() {
        // The toggle's starting option is 0 for sound on and 1 for off. OnSoundOn or OnSoundOff
        // then sets the listener volume and writes the same value back to the save data.
        if (LevelSaveData.GetInstance().GetSound()) {
            if(MultiplatformSupport.GetInstance().GetIsLandscape())
                soundTogglePC.SetStartingOptions(0);
            else
                soundToggleMobile.SetStartingOptions(0);
            OnSoundOn();
        }
        else {
            if (MultiplatformSupport.GetInstance().GetIsLandscape())
                soundTogglePC.SetStartingOptions(1);
            else
                soundToggleMobile.SetStartingOptions(1);
            OnSoundOff();
        }
    }
	
	/// <summary>
	/// Picks the tutorial again every frame with the same test as ShowTutorial. In landscape,
	/// connecting or removing a gamepad swaps the keyboard and controller tutorials while one is
	/// showing.
	/// </summary>
	void Update () {
        if (MultiplatformSupport.GetInstance().GetIsLandscape()) {
            Mobiletutorial.gameObject.SetActive(false);
            if (MultiplatformSupport.GetInstance().isGamePadConnected()) {
                ControllerTutorial.gameObject.SetActive(true);
                PCtutorial.gameObject.SetActive(false);
            }
            else {
                PCtutorial.gameObject.SetActive(true);
                ControllerTutorial.gameObject.SetActive(false);
            }
        }
        else {
            Mobiletutorial.gameObject.SetActive(true);
            PCtutorial.gameObject.SetActive(false);
            ControllerTutorial.gameObject.SetActive(false);
        }
	}

    /// <summary>
    /// The caller runs this as a coroutine. The logo stays up until hideLogo is set, at most five
    /// seconds after the timer starts, or sooner if LogoClick fires.
    /// </summary>
    public IEnumerator ShowLogo() {
        logo.SetActive(true);
        StartCoroutine(logoTimer());
        while (!hideLogo)
            yield return null;
        logo.SetActive(false);
    }

    IEnumerator logoTimer() {
        yield return new WaitForSeconds(5.0f);
        hideLogo = true;
    }

    public void LogoClick() {
        hideLogo = true;
    }

    public void ShowTutorial() {
        if (MultiplatformSupport.GetInstance().GetIsLandscape()) {
            Mobiletutorial.gameObject.SetActive(false);
            if (MultiplatformSupport.GetInstance().isGamePadConnected()) {
                ControllerTutorial.gameObject.SetActive(true);
                PCtutorial.gameObject.SetActive(false);
            }
            else {
                PCtutorial.gameObject.SetActive(true);
                ControllerTutorial.gameObject.SetActive(false);
            }
        }
        else {
            Mobiletutorial.gameObject.SetActive(true);
            PCtutorial.gameObject.SetActive(false);
            ControllerTutorial.gameObject.SetActive(false);
        }
        // The trigger is sent to all three animators, whichever one was activated above.
        PCtutorial.SetTrigger("Show");
        Mobiletutorial.SetTrigger("Show");
        ControllerTutorial.SetTrigger("Show");
    }

    public void HideTutorial() {
        PCtutorial.SetTrigger("Hide");
        Mobiletutorial.SetTrigger("Hide");
        ControllerTutorial.SetTrigger("Hide");
    }

    public void ShowGameIntro() {
        StartCoroutine(gameIntro());
    }

    public void OnSelectLevel(int levelNumber) {
        StartCoroutine(onSelectLevel(levelNumber));
    }

    /// <summary>
    /// Stores the level so RateLater can record it. On levels 10, 20 ... 70, until the player has
    /// rated or skipped the question up to that level, the prompt shows before the star rating.
    /// </summary>
    public void ShowLevelCompleteStats(int stars, int levelNumber) {
        mLevelNumber = levelNumber;

        // Once the save data reports a rating, the prompt is not shown again and the star rating
        // follows at once.
        if (LevelSaveData.GetInstance().GetHasRated() == 0) {
            if (levelNumber == 10 || levelNumber == 20 || levelNumber == 30 || levelNumber == 40 || levelNumber == 50 || levelNumber == 60 || levelNumber == 70) {
                // With a stored skip level of 20, finishing level 30 asks again, while finishing
                // level 20 again does not.
                if (LevelSaveData.GetInstance().GetSkipRateQuestionOn() < levelNumber) {
                    showRateUs = true;
                    rateUs.SetActive(true);
                    StartCoroutine(waitForRateUs(stars, levelNumber));
                    return;
                }
            }
            showRateUs = false;
            rateUs.SetActive(false);
            StartCoroutine(waitForRateUs(stars, levelNumber));
        }
        else {
            showRateUs = false;
            rateUs.SetActive(false);
            StartCoroutine(waitForRateUs(stars, levelNumber));
        }

    }

    /// <summary>
    /// When showRateUs is already false, StartCoroutine runs straight through and the star rating
    /// appears within the same call. Otherwise it polls once per frame until Rate or RateLater
    /// clears the flag.
    /// </summary>
    IEnumerator waitForRateUs(int stars, int levelNumber) {
        while (showRateUs)
            yield return null;
        rateUs.SetActive(false);
        starRating.Show(stars, levelNumber);
    }

    /// <summary>
    /// Each level-over choice first hides the star rating, then returns to the menu, restarts the
    /// level or starts the next one.
    /// </summary>
    public void LevelOverToHome() {
        starRating.Hide();
        StartCoroutine(ShowMainMenu());
    }

    public void LevelOverToReplay() {
        starRating.Hide();
        LevelManager.GetInstance().ResetLevel();
    }

    public void LevelOverToContinue() {
        starRating.Hide();
        LevelManager.GetInstance().OnStartNextLevel();
    }

    public void Rate() {
        showRateUs = false;
        LevelSaveData.GetInstance().OnRate();
    }

    /// <summary>
    /// Records the level that raised the prompt, so ShowLevelCompleteStats does not ask again until
    /// a later multiple of ten.
    /// </summary>
    public void RateLater() {
        showRateUs = false;
        LevelSaveData.GetInstance().SkipRateQuestionOnLevel(mLevelNumber);
    }

    /// <summary>
    /// Passes the menu currentWorld, not the level, then waits half a second. It then tweens the
    /// camera to Y 13.8 over one second and waits that long, so JumpToLevel runs once the camera
    /// has arrived. continueAnimation and HideMainMenu use the same height.
    /// </summary>
    IEnumerator onSelectLevel(int levelNumber) {
        mainMenu.OnSelectLevel(currentWorld);
        yield return new WaitForSeconds(0.5f);
        cam.DOMoveY(13.8f, 1.0f).SetEase(Ease.InOutSine);
        yield return new WaitForSeconds(1.0f);
        LevelManager.GetInstance().JumpToLevel(levelNumber);
    }

    /// <summary>
    /// The camera starts 0.3 seconds after the player moves. The four-second wait matches the
    /// tween, so the menu animation starts when the camera reaches 46.9, and the player spawner is
    /// deactivated half a second later.
    /// </summary>
    IEnumerator gameIntro() {
        PlayerSpawner.GetInstance().MovePlayerToIntro();
        yield return new WaitForSeconds(0.3f);
        cam.DOMoveY(46.9f, 4.0f).SetEase(Ease.InOutSine);
        yield return new WaitForSeconds(4.0f);
        mainMenu.GameIntro();
        yield return new WaitForSeconds(0.5f);
        PlayerSpawner.GetInstance().Deactivate();
        yield return null;
    }

    public void OnContinue() {
        StartCoroutine(continueAnimation());
    }

    IEnumerator continueAnimation() {
        cam.DOMoveY(13.8f, 4.0f).SetEase(Ease.InOutSine);
        yield return new WaitForSeconds(4.0f);
        LevelManager.GetInstance().ResetLevel();
    }

    /// <summary>
    /// Yields until the chosen LevelUI's own coroutine finishes, so a caller that yields on this
    /// waits for the whole level display update.
    /// </summary>
    public IEnumerator UpdateLevel(int level) {
        yield return StartCoroutine(levelUI.UpdateLevel(level));
    }

    public void HideHud() {
        hudUI.HideHud();
    }

    public void ShowHud() {
        hudUI.ShowHud();
    }

    /// <summary>
    /// Until the tutorial has been played, the HUD counter and stars are left unchanged.
    /// </summary>
    public void UpdateSteps(int step) {
        if (LevelSaveData.GetInstance().GetHasPlayedTutorial()) {
            hudUI.UpdateSteps(step);
            hudUI.RemoveStar(step);
        }
    }

    public void OnReset() {
        LevelManager.GetInstance().ResetLevel();
        hudUI.HideHud();
    }

    public void OnUndo() {
        Commands.GetInstance().Undo();
    }

    public void OnPause() {
        Debug.Log("Pause");
        HideHud();
    }

    public void OnResume() {
        ShowHud();
    }

    public void OnSoundOn() {
        AudioListener.volume = 1.0f;
        LevelSaveData.GetInstance().SetSound(true);
    }

    public void OnSoundOff() {
        AudioListener.volume = 0f;
        LevelSaveData.GetInstance().SetSound(false);
    }

    /// <summary>
    /// The HUD hide, the camera move and the level hide all start in the same frame; the menu
    /// appears after the one-second tween.
    /// </summary>
    public void OnShowMainMenu() {
        hudUI.HideHud();
        StartCoroutine(ShowMainMenu());
        LevelManager.GetInstance().HideLevel();
    }

    public void OpenGameCenter() {
        GameCenter.GetInstance().ShowLeaderBoards();
    }

    public void Facebook() {
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }

    public void Twitter() {
        Application.OpenURL("https://twitter.com/examplestudio");
    }

    public void Website() {
        Application.OpenURL("www.studio.example");
    }

    public void Telvevex() {
        Application.OpenURL("https://twitter.com/example_dev_one");
    }

    public void Cyvovel() {
        Application.OpenURL("https://twitter.com/example_dev_two");
    }

    public void Brisatix() {
        Application.OpenURL("https://twitter.com/example_composer");
    }

    /// <summary>
    /// Deactivates the player and shows the game-over panel; GameOverToHome hides it and returns
    /// the camera to the menu.
    /// </summary>
    public void OnWorldOver() {
        PlayerSpawner.GetInstance().Deactivate();
        GameOverAnimator.SetTrigger("Show");
    }

    public void GameOverToHome() {
        GameOverAnimator.SetTrigger("Hide");
        StartCoroutine(ShowMainMenu());
    }

    public void OnHideMainMenu() {
        StartCoroutine(HideMainMenu());
    }

    public void ShowInfo() {
        mainMenu.ShowInfo();
    }

    public void HideInfo() {
        mainMenu.Appear();
    }

    public void ShowSettings() {
        mainMenu.ShowSettings();
    }

    public void HideSettings() {
        mainMenu.Appear();
    }

    public void OnShowLevels() {
        mainMenu.ShowLevelSelection(currentWorld, LevelSaveData.GetInstance().GetScore(), LevelManager.GetInstance().GetTotalStars());
    }

    public void OnHideLevelSelection() {
        mainMenu.HideLevelSelection();
    }

    public void ChangeSprite(int currentLevel, int totalLevels) {
        float totalSprites = 10f;
        int newSpriteNumber = 0;
        // For a non-negative currentLevel the test fails at i = 0 (currentLevel+1 < 1 is false),
        // so the loop breaks with 0.
        for (int i = 0; i < bg.GetLength(); i++) {
            if (currentLevel+1 < (totalSprites * i) + 1.0f) {
                newSpriteNumber = i;
            }
            else {
                break;
            }
        }
        // Each block of ten levels maps to the next background, up to currentLevel+1 of 80. For
        // example, currentLevel 24 gives 25, which first fits the 30 branch, so sprite 2.
        if (currentLevel+1 <= 10)
            newSpriteNumber = 0;
        else if (currentLevel+1 <= 20)
            newSpriteNumber = 1;
        else if (currentLevel+1 <= 30)
            newSpriteNumber = 2;
        else if (currentLevel+1 <= 40)
            newSpriteNumber = 3;
        else if (currentLevel+1 <= 50)
            newSpriteNumber = 4;
        else if (currentLevel+1 <= 60)
            newSpriteNumber = 5;
        else if (currentLevel+1 <= 70)
            newSpriteNumber = 6;
        else if (currentLevel+1 <= 80)
            newSpriteNumber = 7;
        

        Debug.Log("currentLevel : " + currentLevel + ", currentSpriteNumber : " + newSpriteNumber);
        SetBgSprite(newSpriteNumber);
    }

    /// <summary>
    /// The page index serves as both the world number and the background index.
    /// </summary>
    public void OnChangeWorld() {
        currentWorld = levelSelectionPages.GetCurrentSelection();
        SetBgSprite(levelSelectionPages.GetCurrentSelection());
    }

    public void SetBgSprite(int newSpriteNumber) {
        Debug.Log("SetBgSprite : " + newSpriteNumber);
        bg.SetBgIndex(newSpriteNumber);
    }

    public void OnClose() {
        Application.Quit();
    }

    /// <summary>
    /// Waits the tween's one second, so the menu appears only after the camera reaches Y 45.
    /// </summary>
    IEnumerator ShowMainMenu() {
        cam.DOMoveY(45f, 1.0f).SetEase(Ease.InOutSine);
        yield return new WaitForSeconds(1.0f);
        mainMenu.Appear();
    }

    /// <summary>
    /// The menu hide and the camera move to Y 13.8 start together, and the HUD comes in once the
    /// one-second tween ends.
    /// </summary>
    IEnumerator HideMainMenu() {
        mainMenu.Hide(currentWorld);
        cam.DOMoveY(13.8f, 1.0f).SetEase(Ease.InOutSine);
        yield return new WaitForSeconds(1);
        ShowHud();
    }
}
