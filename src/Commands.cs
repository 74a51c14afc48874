/*
 * Keeps an undo history of cube moves. After each completed roll, CubeController passes the move
 * direction and the six face colors from before the roll to RecieveCommand. Undo pops the newest
 * entry and sets undoDirection to the opposite direction; CubeController's Update polls that
 * direction and rolls it, and OnUndoCommandCompleted then restores the saved colors. A portal or
 * button used on the last move has portalEnter or Pressed called again during the undo.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

[System.Serializable]
public class Command
{
    public Color[] cubeColors;
    public Direction moveDirection;

    public Command(Direction dir, Color[] colors)
    {
        moveDirection = dir;

        // The colors are copied into a new array, so later changes to the caller's array leave the
        // record intact. More than six colors throws, and fewer leave the remaining slots at
        // default.
        cubeColors = new Color[6];
        for (int i = 0; i < colors.Length; i++)
        {
            cubeColors[i] = colors[i];
        }
    }
}

public class Commands : MonoBehaviour
{
    public CubeController mCubeController;
    public Direction undoDirection;

    private List<Command> commandsList;
    public Command lastCommand;
    public MoveButton buttonActivatedThisTurn;
    public Portal portalActivatedThisTurn;
    public bool executingUndo;
    private static Commands mInstance = null;

    void Awake()
    {
        mInstance = this;
        Reset();
    }

    public static Commands GetInstance()
    {
        return mInstance;
    }

    /// <summary>
    /// Leaves lastCommand and the button and portal references as they are.
    /// </summary>
    public void Reset()
    {
        executingUndo = false;
        commandsList = new List<Command>();
        undoDirection = Direction.none;
    }

    public void ButtonActivatedThisTurn(MoveButton reference)
    {
        // executingUndo stays true from an undo until the next recorded move, so activations in
        // that span are not recorded.
        if (!executingUndo)
        {
            buttonActivatedThisTurn = reference;
        }
    }

    public void PortalActivatedThisTurn(Portal reference)
    {
        if (!executingUndo)
        {
            portalActivatedThisTurn = reference;
        }
    }

    public Direction GetUndoDirecion()
    {
        return undoDirection;
    }

    public void OnUndoCommandCompleted()
    {
        buttonActivatedThisTurn = null;
        portalActivatedThisTurn = null;
        undoDirection = Direction.none;
        if (lastCommand != null)
        {
            mCubeController.SetColors(lastCommand.cubeColors);
            lastCommand = null;
        }
    }

    public void RecieveCommand(Direction currentDirection, Color[] argColors)
    {
        // A new move after one or more undos drops the whole remaining history, so only moves made
        // since then can be undone.
        if (executingUndo)
        {
            commandsList.Clear();
        }

        executingUndo = false;

        commandsList.Add(new Command(currentDirection, argColors));

        buttonActivatedThisTurn = null;
        portalActivatedThisTurn = null;
    }

    public void Undo()
    {
        Debug.Log("called undo");
        if (mCubeController.GetIsRotating())
        {
            Debug.Log("cannot undo. cube moving");
            return;
        }
        else if (mCubeController.isRotatingBack)
        {
            Debug.Log("cannot undo. moving back");
            return;
        }
        else if (mCubeController.disableMovement)
        {
            Debug.Log("cannot undo. movement disabled");
            return;
        }
        else if (commandsList.Count <= 0)
        {
            Debug.Log("cannot undo. commandsList empty");
            return;
        }

        Debug.Log("executing undo");
        executingUndo = true;

        if (portalActivatedThisTurn != null)
        {
            // The portal's enter routine runs to completion before the reverse direction is set.
            StartCoroutine(portalUndo());
        }
        else
        {
            undoExecution();
        }
    }

    System.Collections.IEnumerator portalUndo()
    {
        yield return StartCoroutine(portalActivatedThisTurn.portalEnter(mCubeController));
        undoExecution();
    }

    private void undoExecution()
    {
        lastCommand = commandsList.Last();
        commandsList.RemoveAt(commandsList.Count() - 1);

        Direction dirToExec = Direction.none;

        // Each direction maps to its opposite, so a recorded right becomes left. Any other value
        // gives none, which CubeController treats as no move, so the entry is popped without a
        // roll.
        switch (lastCommand.moveDirection)
        {
            case Direction.up:
                dirToExec = Direction.down;
                break;
            case Direction.down:
                dirToExec = Direction.up;
                break;
            case Direction.right:
                dirToExec = Direction.left;
                break;
            case Direction.left:
                dirToExec = Direction.right;
                break;
            default:
                dirToExec = Direction.none;
                break;
        }

        undoDirection = dirToExec;

        if (buttonActivatedThisTurn != null)
        {
            // The button recorded for the undone move has Pressed called again with the cube.
            buttonActivatedThisTurn.Pressed(mCubeController);
        }

        buttonActivatedThisTurn = null;
        portalActivatedThisTurn = null;
    }
}
