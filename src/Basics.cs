using DG.Tweening;
using UnityEngine;

/// <summary>
/// Demo component that loops two relative moves forever, one with the shortcut tween and one with
/// the generic getter/setter tween.
/// </summary>
public class Basics : MonoBehaviour
{
	public Transform cubeA, cubeB;

	void Start()
	{
		// Setup DOTween settings (can usually be left to default, in which case you don't need to call this method at all)
		DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

		// Move cubeA then yoyoes back to its starting position
		cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
		// Move cubeB with a generic tween then yoyoes back to its starting position
		DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
	}

}
