/*
 * Base platform whose defaults report not moving, return no tween and reset nothing.
 */
using DG.Tweening;
using UnityEngine;

public class IDynamicPlatform : MonoBehaviour {

    public virtual bool isMoving() { return false; }
    public virtual Tweener Move() { return null;}
    public virtual void Reset() {

    }
}
