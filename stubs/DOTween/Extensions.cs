// Replacement of the DOTween library (DG.Tweening) for running the game outside Unity:
// the shortcut tweens on Transform and Image, and the settings and control of tweens.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			return Make(target, () => target.position, v => target.position = v, endValue, duration);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration)
		{
			return Make(target, () => new Vector3(target.position.x, 0, 0),
				v => target.position = new Vector3(v.x, target.position.y, target.position.z),
				new Vector3(endValue, 0, 0), duration);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration)
		{
			return Make(target, () => new Vector3(target.position.y, 0, 0),
				v => target.position = new Vector3(target.position.x, v.x, target.position.z),
				new Vector3(endValue, 0, 0), duration);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			return Make(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
		}

		// Only RotateMode.Fast: the shortest way to the target Euler angles.
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return DOTween.Add(new Tweener(target, () => target.eulerAngles,
				v => target.rotation = Quaternion.Euler(v), endValue, duration, true));
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return Make(target, () => target.localScale, v => target.localScale = v, endValue, duration);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			return Make(target, () => new Vector3(target.localScale.y, 0, 0),
				v => target.localScale = new Vector3(target.localScale.x, v.x, target.localScale.z),
				new Vector3(endValue, 0, 0), duration);
		}

		// Tweens only the alpha of the color.
		public static Tweener DOFade(this Image target, float endValue, float duration)
		{
			return Make(target, () => new Vector3(target.color.a, 0, 0),
				v => target.color = new Color(target.color.r, target.color.g, target.color.b, v.x),
				new Vector3(endValue, 0, 0), duration);
		}

		// Kills the running tweens whose target is this transform; returns how many.
		public static int DOKill(this Transform target, bool complete = false)
		{
			int count = 0;
			foreach (Tween t in DOTween.GetTweens().ToArray())
			{
				if (ReferenceEquals(t.target, target) && !t.isKilled)
				{
					t.DoKill(complete);
					count++;
				}
			}
			return count;
		}

		static Tweener Make(object target, System.Func<Vector3> getter, System.Action<Vector3> setter, Vector3 endValue, float duration)
		{
			return DOTween.Add(new Tweener(target, getter, setter, endValue, duration, false));
		}
	}

	// Settings; each returns the tween itself.
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		// loops -1: for ever.
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		// The end value becomes start value plus the given end value.
		public static T SetRelative<T>(this T t) where T : Tween
		{
			t.relative = true;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onUpdate = action;
			return t;
		}
	}

	// Control of tweens; safe on a null tween.
	public static class TweenExtensions
	{
		// Tweens play by themselves, so this only returns the tween.
		public static T Play<T>(this T t) where T : Tween
		{
			return t;
		}

		// Stops where it is; with complete, jumps to the end and calls OnComplete first.
		public static T Kill<T>(this T t, bool complete = false) where T : Tween
		{
			if (t != null)
			{
				t.DoKill(complete);
			}
			return t;
		}

		// Keeps waiting while the tween is neither complete nor killed.
		public static CustomYieldInstruction WaitForCompletion(this Tween t)
		{
			return new WaitForTween(t);
		}

		sealed class WaitForTween : CustomYieldInstruction
		{
			readonly Tween tween;

			public WaitForTween(Tween tween)
			{
				this.tween = tween;
			}

			public override bool keepWaiting
			{
				get { return !tween.isComplete && !tween.isKilled; }
			}
		}
	}
}
