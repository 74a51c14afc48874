using DG.Tweening;
using UnityEngine;

/// <summary>
/// Demo sequence of moves, rotation and scale that plays forward and back four times.
/// </summary>
public class Sequences : MonoBehaviour
{
	public Transform target;

	void Start()
	{
		// Create a sequence
		Sequence s = DOTween.Sequence();
		// Tweens will be played in the order you setup
		s.Append(target.DOMoveY(2, 1));
		// Join adds a tween that's played at the same time of the previous tween
		s.Join(target.DORotate(new Vector3(0, 135, 0), 1));
		s.Append(target.DOScaleY(0.2f, 1));
		// Manage the sequence exactly like you would any other tween
		s.Insert(0, target.DOMoveX(4, s.Duration()).SetRelative());
		// Four yoyo loops end where they began, since an even count of yoyo passes returns to the
		// start.
		s.SetLoops(4, LoopType.Yoyo);
	}
}
