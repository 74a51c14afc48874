/*
 * Defines move and cube-face direction enums, plus a serializable level record of star step
 * thresholds.
 */
using UnityEngine;
using System;

public enum Direction
{
    none,
    left,
    right,
    up,
    down
}

public enum FaceDirection
{
    up,
    down,
    front,
    back,
    left,
    right
}

[Serializable]
public struct levelData
{
    public int threeStarSteps;
    public int twoStarSteps;
    public int oneStarSteps;
    public GameObject level;
}
