/*
 * Drives a horizontal pager whose pages sit one screen width apart, with a marker that slides to
 * the dot of the current page. While the pager is on, Update either reads the gamepad bumpers,
 * which call JumpTo, or follows a mouse drag. On release, OnRelease picks the next page, the
 * previous page or a snap back. Every move runs as one shared DOTween sequence in which all pages
 * tween together. A finished move ends in ForceStableAfterMoving, which snaps the pages to exact
 * slots and re-enables the child buttons. onDoneMoving fires only when the page actually changed.
 */
using UnityEngine;
using DG.Tweening;	
using UnityEngine.UI;
using UnityEngine.Events;

public class PageControls : MonoBehaviour {
	/// <summary>
	/// Update acts only on Dragging, and OnRelease is ignored during JumpingToNewPos; the other
	/// states are informational.
	/// </summary>
	public enum PageState {
		Stable,
		Dragging,
		MovingToNewPos,
		JumpingToNewPos,
		ResettingToOldPos
	};
	public PageState currentState;
	
	public GameObject leftBumperImage;
	public GameObject rightBumperImage;

	public Transform[] pages;
	public Transform[] dots;
	public Transform dotSelection;
	public int currentSelection;
	private Vector2 startPos = new Vector2(0f, 0f);
	private Vector2 endPos = new Vector2(0f, 0f);
	private Vector2 lastPos = new Vector2(0f, 0f);
	/// <summary>
	/// This is the duration in seconds of every page tween, not a speed.
	/// </summary>
	private float moveSpeed = 0.3f; 
	private bool isOn;
	public bool isMoving;
	/// <summary>
	/// Horizontal pointer movement in the last held frame, in pixels; it is both the drag step and
	/// the numerator of the release speed.
	/// </summary>
	private float deltaPos;
	private float deltaTime;
	/// <summary>
	/// Holds only the latest movement; each new move replaces it, and JumpTo or a drag kills the
	/// running one.
	/// </summary>
	private Sequence moveSequence;
	private float startTime;
	private float endTime;

	public UnityEvent onDoneMoving;

	// Use this for initialization
	void Start () {
		Debug.Log("Screen.width : "+Screen.width);
		Debug.Log("Screen.height : "+Screen.height);
		currentSelection = 0;
		// Lays the pages out around page 0, which is centred, before the pager is switched on.
		ForceStableAfterMoving();
	}
	public int GetCurrentSelection() {
		return currentSelection;
	}
	public void Set(bool value) {
		isOn = value;
		if (!isOn) {
			// Switched off, the control goes back to the first page, its dot included.
			currentSelection = 0;
			dotSelection.DOMoveX(dots[currentSelection].position.x, 0.2f);
			for (int i=0; i<pages.Length; i++) {
				// With a width of 1080, page 0 sits at 540 and page 1 at 1620; Screen.width/2 uses
				// integer division.
				pages[i].position = new Vector3(Screen.width*i + Screen.width/2, pages[i].position.y, pages[i].position.z);
			}
			currentState = PageState.Stable;
		}
		else {
			
		}
		var buttons = GetComponentsInChildren<Button>();
		foreach(var button in buttons) 
		    button.interactable = true;
	}

	public void JumpTo(int index) {	
		Debug.Log("button clicked "+index);
		// Ignores a jump to the current page and any request while isMoving is set.
		if (index != currentSelection && !isMoving) {
			isMoving = true;
			// Killing without completing skips the old sequence's OnComplete, so its selection
			// change never applies.
			moveSequence.Kill(false);
			Debug.Log("jumping to index");
			currentState = PageState.JumpingToNewPos;
			float difference = 0f;

			
			difference = index - currentSelection;
			// The shift comes from live positions, so leftover drag offset is absorbed: with page
			// 0 at 540 and page 2 at 2700, every page moves by -2160.
			difference = pages[currentSelection].position.x - pages[index].position.x;


			Debug.Log("Screen.width: "+Screen.width);
			Debug.Log("currentPos: "+pages[currentSelection].position.x);
			Debug.Log("difference: "+difference);
			Debug.Log("finalPos: "+(pages[currentSelection].position.x+difference));

			moveSequence = DOTween.Sequence();
			for (int i=0; i<pages.Length; i++) {
				Tweener tweener = (pages[i].DOMoveX(pages[i].position.x + difference, moveSpeed)).SetEase(Ease.OutSine);

				moveSequence.Join(tweener);
			}
			moveSequence.OnComplete(()=>
									{
										Debug.Log("done moving");
										// currentSelection still names the old page for the whole
										// tween.
										currentSelection = index;
										isMoving = false;	
										ForceStableAfterMoving();
										if (onDoneMoving!=null) {
											Debug.Log ("currentSelection = "+currentSelection);
											onDoneMoving.Invoke();
										}
									});

			moveSequence.Play();
		}
	}
	/// <summary>
	/// speed is the last frame's deltaPos divided by the whole press duration, in pixels per
	/// second.
	/// </summary>
	void OnRelease(float speed) {
		if (currentState != PageState.JumpingToNewPos) {
			Debug.Log ("on release");
			Debug.Log ("speed: "+speed);
			// This moves forward on a leftward flick faster than 50, or when the page centre lies
			// left of width/3 (x < 300 when the width is 900).
			if (speed < -50f || Screen.width - pages[currentSelection].position.x > Screen.width - Screen.width/3) {
				// On the last page the code falls through to the backward test and then to the
				// reset.
				if (currentSelection != pages.Length-1) {
					Debug.Log ("move left");
					currentState = PageState.MovingToNewPos;
					// With width 900 and x = 250, the shift is 900 + 250 - 450 = 700, so the next
					// page at 1150 lands at the centre, 450.
					float difference = Screen.width + pages[currentSelection].position.x - Screen.width/2;
				
					moveSequence = DOTween.Sequence();
					for (int i=0; i<pages.Length; i++) {
						

						Tweener tweener = (pages[i].DOMoveX(pages[i].position.x - difference, moveSpeed)).SetEase(Ease.OutSine);
						moveSequence.Join(tweener);
					}
					moveSequence.OnComplete(	()=>
												{
													Debug.Log("done moving");
													currentSelection++;
													ForceStableAfterMoving();
													if (onDoneMoving!=null) {
														Debug.Log ("currentSelection = "+currentSelection);
														onDoneMoving.Invoke();
													}
												});
					moveSequence.Play();
					return;
				}

			}
			// This moves back on a rightward flick or when the page centre lies right of width -
			// width/3 (x > 600 when the width is 900).
			if (speed > 50f || pages[currentSelection].position.x > Screen.width - Screen.width/3) {
				if (currentSelection != 0) {
					Debug.Log ("move right");
					currentState = PageState.MovingToNewPos;
					// With width 900 and x = 700, the shift is 650, so the previous page at -200
					// lands at 450.
					float difference = Screen.width - pages[currentSelection].position.x + Screen.width/2;
				
					moveSequence = DOTween.Sequence();
					Debug.Log("Screen.width: "+Screen.width);
					Debug.Log("currentPos: "+pages[currentSelection].position.x);
					Debug.Log("difference: "+difference);
					Debug.Log("finalPos: "+(pages[currentSelection].position.x+difference));
					for (int i=0; i<pages.Length; i++) {
						Tweener tweener = (pages[i].DOMoveX(pages[i].position.x + difference, moveSpeed)).SetEase(Ease.OutSine);
						moveSequence.Join(tweener);
					}
					moveSequence.OnComplete(()=>
											{
												Debug.Log("done moving");
												currentSelection--;
												ForceStableAfterMoving();
												if (onDoneMoving!=null) {
													Debug.Log ("currentSelection = "+currentSelection);
													onDoneMoving.Invoke();
												}
											});
					moveSequence.Play();
					return;
				}
			}
			Debug.Log ("resetting");
			currentState = PageState.ResettingToOldPos;
			// With width 900 and x = 500, dif is 50, which moves every page left by 50 to
			// re-centre the current page.
			float dif = pages[currentSelection].position.x - Screen.width/2;



			Debug.Log("Screen.width: "+Screen.width);
			Debug.Log("currentPos: "+pages[currentSelection].position.x);
			Debug.Log("difference: "+dif);
			Debug.Log("finalPos: "+(pages[currentSelection].position.x+dif));

			moveSequence = DOTween.Sequence();
			for (int i=0; i<pages.Length; i++) {
				Tweener tweener = (pages[i].DOMoveX(pages[i].position.x - dif, moveSpeed)).SetEase(Ease.OutSine);

				moveSequence.Join(tweener);
			}
			moveSequence.OnComplete(()=>
									{
										Debug.Log("done moving");
										// A snap back leaves the selection unchanged, so it does
										// not fire onDoneMoving.
										isMoving = false;
										ForceStableAfterMoving();
									});
			moveSequence.Play();
		}

	}

	/// <summary>
	/// Page i goes to width*(i - currentSelection) + width/2; with width 900 and selection 1, the
	/// pages sit at -450, 450 and 1350. dots needs an entry for every page index.
	/// </summary>
	public void ForceStableAfterMoving() {
		dotSelection.DOMoveX(dots[currentSelection].position.x, 0.2f);
		for (int i=0; i<pages.Length; i++) {
			pages[i].position = new Vector3(Screen.width*(i-currentSelection)+Screen.width/2, pages[i].position.y, pages[i].position.z);
		}
		var buttons = GetComponentsInChildren<Button>();
		foreach(var button in buttons) 
			button.interactable = true;

		currentState = PageState.Stable;
	}
	// Update is called once per frame
	void Update () {
		if (isOn) {
		    // A MultiplatformSupport instance must have run Awake, or this call throws.
		    if (MultiplatformSupport.GetInstance().isGamePadConnected()) 
		    {
		    	// Only the left image is null-checked, so the right one must be assigned whenever
		    	// the left one is.
		    	if (leftBumperImage != null){
					leftBumperImage.SetActive(true);
					rightBumperImage.SetActive(true);
				}
	           	// Holding a bumper calls JumpTo every frame, but isMoving lets the pager advance
	           	// only one page per completed jump.
	           	if (Input.GetButton("LeftBumper")) {
	           		//Jump to Prev
	           		Debug.Log("LeftBumper");
	           		if (currentSelection > 0) {
	           			JumpTo(currentSelection-1);
	           		}
	           	}
	           	else if (Input.GetButton("RightBumper")) {
		        	//Jump to Next
		        	Debug.Log("RightBumper");
	           		if (currentSelection < pages.Length-1) {
	           			JumpTo(currentSelection+1);
	           		}
		        }
		    }
		    else 
		    {
		    	if (leftBumperImage != null){
					leftBumperImage.SetActive(false);
					rightBumperImage.SetActive(false);
				}
				// A press resets the drag and enters Dragging, even while a move is tweening.
				if (Input.GetMouseButtonDown(0)) {
					startTime = Time.time;
					startPos = Input.mousePosition;
					endPos = Input.mousePosition;
					lastPos = endPos;
					deltaPos = 0f;
					currentState = PageState.Dragging;
				}
				if (Input.GetMouseButton(0)) {
					endPos = Input.mousePosition;
					if (lastPos==endPos) {
						deltaPos = 0f;
					}
					else {
						deltaPos = (endPos.x - lastPos.x);
					}
					lastPos = endPos;
				}
				
				if (Input.GetMouseButtonUp(0)) {
					endTime = Time.time;
					deltaTime = endTime - startTime;
					// If press and release fall in the same frame, deltaTime is 0 and speed
					// becomes NaN or infinite; NaN fails both speed tests, which leaves position
					// to decide.
					float speed = deltaPos/deltaTime;

					OnRelease(speed);
					deltaPos = 0f;
				}
			}
			// Once OnRelease has switched the state, the release frame applies no extra drag.
			switch(currentState) {
				case PageState.Dragging:
					Debug.Log("deltaPos "+ deltaPos);
					// Movement under 1 pixel per frame keeps the buttons clickable so that a tap
					// still works; anything larger disables them until ForceStableAfterMoving
					// runs.
					if (deltaPos < 1f && deltaPos > -1f) {
					}
					else {
						var buttons = GetComponentsInChildren<Button>();
						foreach(var button in buttons) 
						    button.interactable = false;
					}
					for (int i=0; i<pages.Length; i++) {
						moveSequence.Kill(false);
					}
					// A jump killed here never completes, so JumpTo must not keep waiting for it.
					isMoving = false;
		            
					for (int i=0; i<pages.Length; i++) {
						// All pages follow the pointer by the same per-frame delta, which keeps
						// their one-width spacing.
						pages[i].position = new Vector3(pages[i].position.x + deltaPos, pages[i].position.y, pages[i].position.z);
					}
					break;		
			}	
		}
	}
}
