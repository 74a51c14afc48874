// Replacement of the DOTween library (DG.Tweening) for running the game outside Unity:
// the static DOTween class, the enums and delegates, and the component that advances the tweens.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease
	{
		Linear,
		InSine, OutSine, InOutSine,
		OutQuad,
		InCubic, OutCubic, InOutCubic,
		InQuint, OutQuint, InOutQuint,
		InCirc, OutCirc, InOutCirc
	}

	public enum LoopType
	{
		Restart,
		Yoyo
	}

	public enum RotateMode
	{
		Fast
	}

	public enum LogBehaviour
	{
		ErrorsOnly
	}

	public static class DOTween
	{
		static DOTweenComponent manager;

		// Settings are ignored; it only makes the manager object.
		public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
		{
			GetTweens();
		}

		public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return Add(new Tweener(null, () => getter(), v => setter(v), endValue, duration, false));
		}

		public static Sequence Sequence()
		{
			return Add(new Sequence());
		}

		internal static T Add<T>(T t) where T : Tween
		{
			GetTweens().Add(t);
			return t;
		}

		// The running tweens, kept by the manager; a destroyed manager (scene reset) is replaced
		// and its tweens are dropped.
		internal static List<Tween> GetTweens()
		{
			if (manager == null)
			{
				if ((object)manager != null)
				{
					foreach (Tween t in manager.tweens)
					{
						t.isKilled = true;
					}
				}
				manager = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
			}
			return manager.tweens;
		}
	}
}

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();

	public delegate void DOSetter<in T>(T pNewValue);

	// Advances every running tween once per frame.
	public class DOTweenComponent : MonoBehaviour
	{
		internal readonly List<Tween> tweens = new List<Tween>();

		void Update()
		{
			float dt = Time.deltaTime;
			// A copy, since callbacks may add or kill tweens.
			foreach (Tween t in tweens.ToArray())
			{
				if (!t.isKilled && !t.isComplete && t.sequence == null)
				{
					t.elapsed += dt;
					t.Goto(t.elapsed);
				}
				if (t.isKilled || t.isComplete || t.sequence != null)
				{
					tweens.Remove(t);
				}
			}
		}
	}
}
