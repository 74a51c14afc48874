/*
 * Drives the main menu and level-selection screen changes: public entry points set Animator
 * triggers, toggle the play button and the two PageControls, and start coroutines that time the
 * later steps. Level buttons under each worldLevels parent pop in or shrink out one by one through
 * levelAppear and levelDisappear, each after its own random delay, tweened with DOTween.
 * isShowingLevelSelection is set once the appear animation starts and cleared on leaving; it gates
 * the Cancel handling in Update. In landscape mode the close button's alpha fades in with the menu
 * and out with level selection.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;

public class MainMenuAnimations : MonoBehaviour {
	public Button playButton;
	public Text starsScore;
	public Animator mainMenuAnimator;
	public GameObject[] worldLevels;
	public PageControls mainMenuPageControl;
	public PageControls levelSelectionPageControl;
	public Image closeButton;
	bool isShowingLevelSelection = false;

	/// <summary>
	/// Range for each level button's random start delay; levelAppear and levelDisappear wait
	/// maxDelay + 0.3 s, here 0.5 + 0.3 = 0.8 s, so every button has at least begun its tween.
	/// </summary>
	float minDelay = 0.1f;
	float maxDelay = 0.5f;
	// Use this for initialization
	void Start () {
		// disable all world levels
		foreach (GameObject o in worldLevels)
		{
			hideChildren(o);
		}
		if (MultiplatformSupport.GetInstance().GetIsLandscape())
		{
			// Alpha 0 hides the close button until onMainMenuAppear fades it to 1.
			closeButton.color = new Color(closeButton.color.r, closeButton.color.g, closeButton.color.b, 0);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (isShowingLevelSelection)
		{
			if(Input.GetButtonUp("Cancel"))
			{
				Debug.Log("back button. go to main menu");
				HideLevelSelection();
			}
		}
	}

	void hideChildren(GameObject parent)
	{
		var c = parent.transform.childCount;
		for (var j = 0; j<c; ++j)
		{
			parent.transform.GetChild(j).gameObject.SetActive(false);
		} 
	}

	public void GameIntro()
	{
		mainMenuAnimator.SetTrigger("Show");
		playButton.enabled = false;
		// The play button stays disabled until onMainMenuAppear re-enables it 2 s later, so it
		// can't be pressed during the Show animation.
		StartCoroutine(onMainMenuAppear(2f));
	}
	
	public void Appear()
	{
		playButton.enabled = false;
		mainMenuAnimator.SetTrigger("Show");
		StartCoroutine(onMainMenuAppear(2f));
		// After 0.8 s this deactivates every level button child, so none stay visible behind the
		// menu.
		StartCoroutine(hideAfterDelay());
	}
	
	IEnumerator onMainMenuAppear(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		mainMenuPageControl.Set(true);
		playButton.enabled = true;
		if (MultiplatformSupport.GetInstance().GetIsLandscape())
		{
			closeButton.DOFade(1, 0.5f);
		}
	}

	IEnumerator hideAfterDelay()
	{
		yield return new WaitForSeconds(0.8f);
		foreach (GameObject o in worldLevels)
			hideChildren(o);
	}
	
	public void Hide(int currentWorld)
	{
		mainMenuAnimator.SetTrigger("Hide");
		playButton.enabled = false;
		mainMenuPageControl.Set(false);
		levelSelectionPageControl.Set(false);
	}

	public void ShowInfo()
	{
		playButton.enabled = false;
		mainMenuPageControl.Set(false);
		mainMenuAnimator.SetTrigger("ShowInfo");
	}

	public void ShowSettings()
	{
		playButton.enabled = false;
		mainMenuPageControl.Set(false);
		mainMenuAnimator.SetTrigger("ShowSettings");
	}

	public void ShowLevelSelection(int currentWorld, int score, int totalStarsPossible)
	{
		playButton.enabled = false;
		mainMenuPageControl.Set(false);
		levelSelectionPageControl.Set(true);
		// Shows as "score/total", e.g. 12 and 45 give "12/45".
		starsScore.text = score + "/" + totalStarsPossible;
		mainMenuAnimator.SetTrigger("ShowLevelSelection");
		if (MultiplatformSupport.GetInstance().GetIsLandscape())
		{
			closeButton.DOFade(0, 0.5f);
		}
		GameUI.GetInstance().SetBgSprite(0);
		// isShowingLevelSelection is only set after this coroutine's 0.3 s wait, so Cancel is
		// ignored during that time.
		StartCoroutine(ShowLevelSelectionAnimation(currentWorld));
	}

	public void HideLevelSelection()
	{
		isShowingLevelSelection = false;
		StartCoroutine(levelSelectionToMainMenu());
	}

	IEnumerator levelSelectionToMainMenu()
	{
		mainMenuAnimator.SetTrigger("HideLevelSelection");
		// Yielding on the nested coroutine waits the full 0.8 s plus one frame of levelDisappear
		// before the page control is turned off and the menu is shown 1 s later.
		yield return StartCoroutine(levelDisappear(worldLevels));
		levelSelectionPageControl.Set(false);
		StartCoroutine(onMainMenuAppear(1f));
	}

	public void OnSelectLevel(int currentWorld)
	{
		mainMenuPageControl.Set(false);
		isShowingLevelSelection = false;
		mainMenuAnimator.SetTrigger("LevelSelected");
		StartCoroutine(levelSelectCoroutine(worldLevels));
	}

	IEnumerator levelSelectCoroutine(GameObject[] levelParents)
	{
		yield return StartCoroutine(levelDisappear(worldLevels));
		levelSelectionPageControl.Set(false);
	}

	IEnumerator ShowLevelSelectionAnimation(int currentWorld)
	{
		// Resets the level selection pages to the first one before the buttons appear.
		levelSelectionPageControl.JumpTo(0);
		yield return new WaitForSeconds(0.3f);
		StartCoroutine(levelAppear(worldLevels));
		isShowingLevelSelection = true;
	}
	
	IEnumerator levelAppear(GameObject[] levelParents)
	{
		foreach (GameObject levelParent in levelParents)
		{
			var childCount = levelParent.transform.childCount;
			Debug.Log("child count = " + childCount);
			for (int i = 0; i < childCount; ++i)
			{
				levelParent.transform.GetChild(i).GetComponent<Button>().interactable = true;
				levelParent.transform.GetChild(i).GetComponent<LevelButton>().Set();
				// enable hover effect
				if (levelParent.transform.GetChild(i).GetComponent<ButtonHoverEffect>() != null)
					levelParent.transform.GetChild(i).GetComponent<ButtonHoverEffect>().enabled = true;
				StartCoroutine(scaleUpAfterRandomDelay(levelParent.transform.GetChild(i).gameObject));
			}
		}
		// The wait doesn't cover the 0.4 s scale tween, so a button started at 0.5 s is still
		// growing when this returns at 0.8 s.
		float duration = maxDelay+0.3f;
		yield return new WaitForSeconds(duration);
		yield return null;
	}
	
	IEnumerator levelDisappear(GameObject[] levelParents)
	{
    	foreach (GameObject levelParent in levelParents)
		{
			var childCount = levelParent.transform.childCount;
    		Debug.Log("child count = " + childCount);
			for (int i = 0; i < childCount; ++i)
			{
				levelParent.transform.GetChild(i).GetComponent<Button>().interactable = false;
				// disable hover effect
				if (levelParent.transform.GetChild(i).GetComponent<ButtonHoverEffect>() != null)
					levelParent.transform.GetChild(i).GetComponent<ButtonHoverEffect>().enabled = false;
				StartCoroutine(scaleDownAfterRandomDelay(levelParent.transform.GetChild(i).gameObject));
			} 
		}
		float duration = maxDelay+0.3f;
		yield return new WaitForSeconds(duration);
		yield return null;
	}
	
	IEnumerator scaleUpAfterRandomDelay(GameObject image)
	{
		float randomDelay = Random.Range(minDelay, maxDelay);
		yield return new WaitForSeconds(randomDelay);
		image.SetActive(true);
		// Starts near zero and ends at 1.2, the same scale scaleDownAfterRandomDelay starts from.
		image.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		image.transform.DOScale(1.2f, 0.4f).SetEase(Ease.InOutSine);
	}
	
	IEnumerator scaleDownAfterRandomDelay(GameObject image)
	{
		float randomDelay = Random.Range(minDelay, maxDelay);
		yield return new WaitForSeconds(randomDelay);
		image.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
		image.transform.DOScale(0.01f, 0.4f).SetEase(Ease.InOutSine);
		// Waiting 1 s, longer than the 0.4 s tween, lets the button finish shrinking before it is
		// deactivated.
		yield return new WaitForSeconds(1f);
		image.SetActive(false); 			
	}

	public void KillLevelSelectionAnimations(int currentWorld)
	{
		// Only the currentWorld children have their tweens killed, yet levelDisappear below then
		// runs on every world.
		var childCount = worldLevels[currentWorld].transform.childCount;
		Debug.Log("child count = " + childCount);
		for (int i = 0; i < childCount; ++i)
		{
			worldLevels[currentWorld].transform.GetChild(i).DOKill();
		} 
		StartCoroutine(levelDisappear(worldLevels));
	}

	public void ShowLevelSelectionAppearAnimation(int currentWorld)
	{
		StartCoroutine(levelAppear(worldLevels));
	}
}
