/*
 * Rolls the cube by parenting it to a shared pivot on one of its edges and tweening the pivot's
 * rotation. Each frame, Update takes a swipe direction, or a pending undo direction from Commands.
 * It then raycasts to choose a flat 90° roll, a 180° climb onto a block, a 180° drop to a lower
 * floor, or no move, and checks any Limit tile under the target against the face that will land on
 * it. On completion the sides update their facings, and the move is either counted and recorded or
 * its undo is finished. A different direction within 0.3 seconds reverses a roll that is not
 * forced to complete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CubeController : MonoBehaviour
{
    public CubeSide[] sides;
    public Transform pivot;
    /// <summary>
    /// Starts true, so Update does nothing until EnableMovement or EnableMovementOnly is called;
    /// those two differ only in showing the shadow.
    /// </summary>
    public bool disableMovement = true;

    public bool isRotating;
    public bool isRotatingBack;

    /// <summary>
    /// The cancel check and the rollback duration are both measured from this time.
    /// </summary>
    private float rotationStartTime;
    private Tweener cubeMoveTween;

    private Vector3 startRotation = Vector3.zero, finalRotation = Vector3.zero;
    /// <summary>
    /// Face colors captured just before a roll, indexed like sides. Command copies them, so this
    /// one array is reused on every move.
    /// </summary>
    private Color[] moveStartColors = new Color[6];
    private Direction moveStartDirection;

    private float startMoveDuration = 0.35f;
    private float currentMoveDuration;
    /// <summary>
    /// Set for long swipes and undo rolls so that they cannot be cancelled.
    /// </summary>
    private bool forceCompleteRotation;

    public AudioClip differentColorSound;
    public AudioClip rollSound;
    public AudioClip swipeSound;
    public AudioClip rightColorSound;
    private bool hasDiffColorSoundPlayed;
    private bool hasSwipeSoundPlayed;
    public bool hasReachedExit;
    public GameObject shadow;

    private float halfSideLength = 0.5f;

    //if this cube is undoing
    private bool isUndo;

    void Start()
    {
        currentMoveDuration = startMoveDuration;
    }

    void Awake()
    {
        // Throws if no object carries the Pivot tag. Every roll and rollback tweens this one
        // transform.
        pivot = GameObject.FindGameObjectWithTag("Pivot").transform;
    }

    public bool GetIsRotating()
    {
        return isRotating;
    }

    /// <summary>
    /// Returns the cube to an idle state with each side reset to a default facing, index 0 front
    /// through 5 down, and resets StepsPerLevel and the Commands history.
    /// </summary>
    public void Reset()
    {
        hasReachedExit = false;

        // Stops a roll still running, so it neither counts a step nor records a move after the reset.
        cubeMoveTween.Kill();
        // Unparenting before zeroing the pivot keeps the pivot's reset from turning the cube with
        // it.
        transform.SetParent(null);
        pivot.rotation = Quaternion.identity;
        isRotating = false;
        isRotatingBack = false;
        isUndo = false;

        sides[0].Reset(FaceDirection.front);
        sides[1].Reset(FaceDirection.back);
        sides[2].Reset(FaceDirection.right);
        sides[3].Reset(FaceDirection.left);
        sides[4].Reset(FaceDirection.up);
        sides[5].Reset(FaceDirection.down);

        GetComponent<StepsPerLevel>().Reset();
        Commands.GetInstance().Reset();
    }

    public void DisableMovementOnly()
    {
        disableMovement = true;
    }

    public void EnableMovementOnly()
    {
        disableMovement = false;
    }

    public void EnableMovement()
    {
        shadow.gameObject.SetActive(true);
        disableMovement = false;
    }

    public void DisableMovement()
    {
        shadow.gameObject.SetActive(false);
        disableMovement = true;
    }

    public void SetColors(Color[] newColors)
    {
        // newColors must hold at least one entry per side, in the same order as sides.
        for (int i = 0; i < sides.Length; i++)
        {
            sides[i].SetColor(newColors[i]);
        }
    }

    void Update()
    {
        if (disableMovement) return;

        Direction currentDirection = DetectSwipe.GetDirection();
        bool oneStep = true;

        float currRotT = Time.time - rotationStartTime;
        // A roll that is not forced and not already reversing meets a different direction less
        // than 0.3 seconds into its 0.35-second tween. It is then tweened back to startRotation,
        // and nothing is counted or recorded, because the forward OnComplete never runs.
        if (!forceCompleteRotation && !isRotatingBack && isRotating && currentDirection != moveStartDirection
            && currRotT < 0.3f)
        {
            currentMoveDuration = startMoveDuration;
            Debug.Log("cancel motion. forceCompleteRotation: " + forceCompleteRotation);
            isRotatingBack = true;
            StopAllCoroutines();
            cubeMoveTween.Kill();
            // The roll back takes as long as the roll has run.
            cubeMoveTween = pivot.transform.DORotate(startRotation, Time.time - rotationStartTime).SetEase(Ease.InCubic).OnComplete(() =>
            {
                transform.SetParent(null);
                pivot.rotation = Quaternion.identity;

                isRotating = false;
                isRotatingBack = false;
            });
        }

        // Runs on every idle frame while hasReachedExit stays set and movement is enabled, passing
        // the steps taken.
        if (!isRotating && hasReachedExit)
        {
            Debug.Log("hasReachedExit");
            LevelManager.GetInstance().OnLevelOver(GetComponent<StepsPerLevel>().GetSteps());
        }

        // A pending undo direction overrides swipe input and marks the next move as an undo; a roll
        // already running finishes as the move it is.
        if (Commands.GetInstance().GetUndoDirecion() != Direction.none && !isRotating)
        {
            currentDirection = Commands.GetInstance().GetUndoDirecion();
            isUndo = true;
        }

        // A new roll starts only when idle. During a roll, input is used only by the cancel check
        // above.
        if (currentDirection != Direction.none && !isRotating)
        {
            finalRotation = Vector3.zero;

            // pivot location and rotation
            Vector3 pivotDirection = Vector3.zero;   //offset
            Vector3 rotationDirection = Vector3.zero;
            // For example, up puts the pivot offset on +x and rotates about -z, so finalRotation
            // becomes (0, 0, -90) for a one-cell roll.
            switch (currentDirection)
            {
                case Direction.up:
                    pivotDirection.Set(1, 0, 0);    //+x
                    rotationDirection.Set(0, 0, -1); //rotate in -z
                    break;
                case Direction.down:
                    pivotDirection.Set(-1, 0, 0);
                    rotationDirection.Set(0, 0, 1);
                    break;
                case Direction.right:
                    pivotDirection.Set(0, 0, -1);
                    rotationDirection.Set(-1, 0, 0);
                    break;
                case Direction.left:
                    pivotDirection.Set(0, 0, 1);
                    rotationDirection.Set(1, 0, 0);
                    break;
                default:
                    break;
            }

            finalRotation = rotationDirection;
            finalRotation *= 90;

            Vector3 pivotLocation = transform.position;         //cube position for original offset
            // For a cube centered at (0, 0.5, 0) moving up, this gives (0.5, 0.5, 0), and the next
            // line lowers it to (0.5, 0, 0).
            pivotLocation += (pivotDirection * halfSideLength); //+x
            // The pivot sits on the cube's bottom edge in the move direction, half a side out and
            // half a side below center.
            pivotLocation = new Vector3(pivotLocation.x, transform.position.y - halfSideLength, pivotLocation.z);

            pivot.position = pivotLocation;

            //do a raycast first to see if their is a block in path or not.
            //if there is a block in path, move destination location to top of that block.
            //else continue as normal
            RaycastHit hit;
            Ray rayOne = new Ray(transform.position, pivotDirection);
            // A hit within one unit means a block fills the next cell, so the move becomes a
            // climb.
            bool firstRay = Physics.Raycast(rayOne, out hit, 1.0f);

            bool validMove = true;
            if (firstRay)
            {
                Vector3 pivotLocationStandard = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
                Ray raySecond = new Ray(pivotLocationStandard, pivotDirection);
                // The climb is valid only if the cell above that block is clear, tested by the
                // same ray raised one unit.
                validMove = !Physics.Raycast(raySecond, out hit, 1.0f);

                // The pivot moves to the top edge, (0.5, 1, 0) in the example, and a 180° turn
                // there lands the cube on the block.
                pivot.position = new Vector3(pivotLocation.x, transform.position.y + halfSideLength, pivotLocation.z);

                finalRotation *= 2;
                oneStep = false;
            }
            else
            {
                bool secondRay = false;
                Vector3 nextcubeLocation = transform.position + pivotDirection;
                Ray thirdRay = new Ray(nextcubeLocation, Vector3.down);
                // With no block ahead, a ray cast down from the next cell's center looks for floor
                // within two units; finding none refuses the move.
                secondRay = Physics.Raycast(thirdRay, out hit, 2f);

                if (!secondRay)
                {
                    validMove = false;
                }
                else
                {
                    // A floor more than one unit below the next center is one level lower. The
                    // 180° roll over the bottom edge drops the cube onto it.
                    if (hit.distance > 1)
                    {
                        finalRotation *= 2;
                        oneStep = false;
                    }
                }
            }

            //Limit check
            if (validMove)
            {
                // The swipe sound plays before the Limit test, and its flag clears only when a
                // roll completes, so refused attempts play it just once until then.
                if (!hasSwipeSoundPlayed)
                {
                    AudioSource.PlayClipAtPoint(swipeSound, transform.position, 0.5f);
                    hasSwipeSoundPlayed = true;
                }

                // On a climb, hit holds the clear-above ray, which missed for a valid move. This
                // test therefore applies only to flat rolls and drops, where hit is the floor
                // under the target cell.
                if (hit.collider != null && hit.collider.tag == "Limit")
                {
                    Debug.Log("Limit");
                    foreach (CubeSide cSide in sides)
                    {
                        // Only the face that will point down after this roll is compared with the
                        // Limit's color.
                        FaceDirection side = cSide.GetFaceDirectionOnMove(currentDirection, oneStep);
                        if (side == FaceDirection.down)
                        {
                            if (cSide.GetComponent<Renderer>().material.color != hit.collider.GetComponent<Renderer>().material.color)
                            {
                                validMove = false;
                                // The Wrong particle shows after 0.1 seconds, and
                                // canPlaySoundAgain keeps the mismatch sound silent for 0.5
                                // seconds.
                                StartCoroutine(showTaggerColoredParticle(hit.collider.gameObject, "Wrong", 0.1f));
                                Debug.Log("different colors. Side color = " + cSide.GetComponent<Renderer>().material.color + " and limit color = " + hit.collider.GetComponent<Renderer>().material.color);

                                //play sound
                                if (!hasDiffColorSoundPlayed)
                                {
                                    AudioSource.PlayClipAtPoint(differentColorSound, transform.position);
                                    hasDiffColorSoundPlayed = true;
                                    StartCoroutine(canPlaySoundAgain());
                                }
                            }
                            else
                            {
                                // Delayed by the roll duration so the Right glow appears as the
                                // cube lands.
                                StartCoroutine(showTaggerColoredParticle(hit.collider.gameObject, "Right", currentMoveDuration));
                            }
                            break;
                        }
                    }
                }
            }

            if (validMove)
            {
                moveStartDirection = currentDirection;
                for (int i = 0; i < moveStartColors.Length; i++)
                {
                    moveStartColors[i] = sides[i].GetColor();
                }

                //if this is a long swipe skip half way
                if (DetectSwipe.isLongSwipe() || isUndo)
                {
                    forceCompleteRotation = true;
                }
                else
                {
                    forceCompleteRotation = false;
                }

                isRotating = true;
                transform.SetParent(pivot);
                // This is the target a cancelled roll tweens back to. The pivot returns to
                // identity after every completed or reversed roll.
                startRotation = pivot.transform.rotation.eulerAngles;

                rotationStartTime = Time.time;
                // The closure keeps this frame's currentDirection and oneStep, which tell each
                // side how it turned.
                cubeMoveTween = pivot.transform.DORotate(finalRotation, currentMoveDuration, RotateMode.Fast).SetEase(Ease.InQuint).OnComplete(() =>
                {
                    Debug.Log("move complete");

                    hasSwipeSoundPlayed = false;
                    AudioSource.PlayClipAtPoint(rollSound, transform.position);
                    transform.SetParent(null);
                    pivot.rotation = Quaternion.identity;

                    isRotating = false;
                    currentMoveDuration = startMoveDuration;
                    forceCompleteRotation = false;

                    //change forwards and up
                    foreach (CubeSide cSide in sides)
                    {
                        // Facings change only here, so a cancelled roll leaves them as they were.
                        cSide.ChangeDirection(currentDirection, oneStep);
                    }

                    //move complete here.
                    if (isUndo)
                    {
                        isUndo = false;
                        Commands.GetInstance().OnUndoCommandCompleted();
                        GetComponent<StepsPerLevel>().UndoStep();
                    }
                    else
                    {
                        //take step away
                        GetComponent<StepsPerLevel>().TakeAStep();
                        Commands.GetInstance().RecieveCommand(moveStartDirection, moveStartColors);
                    }
                }).OnUpdate(() =>
                {
                });
            }
        }
    }

    IEnumerator showTaggerColoredParticle(GameObject go, string tag, float delay)
    {
        yield return new WaitForSeconds(delay);

        // A roll reversed during the delay shows nothing. Otherwise one particle is emitted from
        // the first child system whose tag matches.
        if (!isRotatingBack)
        {
            ParticleSystem[] colorPickParticle = go.GetComponentsInChildren<ParticleSystem>();
            if (colorPickParticle != null)
            {
                for (int i = 0; i < colorPickParticle.Length; i++)
                {
                    if (colorPickParticle[i].CompareTag(tag))
                    {
                        colorPickParticle[i].Emit(1);
                        break;
                    }
                }
            }

            //play glow sound
            if (tag.Equals("Right"))
            {
                AudioSource.PlayClipAtPoint(rightColorSound, transform.position);
            }
        }
    }

    IEnumerator canPlaySoundAgain()
    {
        yield return new WaitForSeconds(0.5f);
        hasDiffColorSoundPlayed = false;
    }
}
