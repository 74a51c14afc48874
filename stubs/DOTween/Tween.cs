// Replacement of the DOTween library (DG.Tweening) for running the game outside Unity:
// the tween types. A Tweener moves a Vector3 value; a Sequence plays other tweens on its timeline.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal object target;
		internal float duration;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Ease ease = Ease.OutQuad;
		internal bool relative;
		internal TweenCallback onComplete;
		internal TweenCallback onUpdate;
		internal Sequence sequence;
		internal float elapsed;
		int loop;
		internal bool started;
		internal bool atEnd;
		internal bool isComplete;
		internal bool isKilled;

		// Length of one loop.
		public virtual float Duration()
		{
			return duration;
		}

		// Inside a sequence, endless loops count as one.
		internal int LoopCount
		{
			get { return loops < 0 && sequence != null ? 1 : loops; }
		}

		// Delay and all loops; endless tweens count one loop.
		internal float FullLength
		{
			get { return delay + Math.Max(Duration(), 0f) * Math.Max(LoopCount, 1); }
		}

		// Position in a loop where the last loop ends.
		float FinalPosition
		{
			get
			{
				float length = Duration();
				int count = LoopCount;
				if (length > 0 && loopType == LoopType.Yoyo && count > 0 && count % 2 == 0)
				{
					return 0;
				}
				return length;
			}
		}

		// Takes the start value.
		internal abstract void Begin();

		// Shows the state at a position (0 to Duration) of one loop.
		internal abstract void Render(float position);

		// Puts the tween at a time of its whole timeline (delay included), then calls its callbacks.
		internal void Goto(float time)
		{
			if (!started)
			{
				if (time < delay)
				{
					return;
				}
				started = true;
				Begin();
			}
			float length = Duration();
			int count = LoopCount;
			float t = Math.Max(time - delay, 0f);
			bool end = length <= 0 || (count >= 0 && t >= length * count);
			float position;
			if (end)
			{
				position = FinalPosition;
			}
			else
			{
				int next = (int)(t / length);
				if (next > loop)
				{
					// First shows the end of the loop just left (this matters to sequences).
					Render(loopType == LoopType.Yoyo && loop % 2 == 1 ? 0 : length);
				}
				loop = next;
				position = t - loop * length;
				if (loopType == LoopType.Yoyo && loop % 2 == 1)
				{
					position = length - position;
				}
			}
			Render(position);
			if (onUpdate != null)
			{
				onUpdate();
			}
			if (isKilled)
			{
				return;
			}
			bool wasAtEnd = atEnd;
			atEnd = end;
			if (end && !wasAtEnd)
			{
				isComplete = true;
				if (onComplete != null)
				{
					onComplete();
				}
			}
		}

		// Stops the tween; with complete, first jumps to its end and calls OnComplete.
		internal virtual void DoKill(bool complete)
		{
			if (isKilled)
			{
				return;
			}
			if (complete && !isComplete)
			{
				if (!started)
				{
					started = true;
					Begin();
				}
				Render(FinalPosition);
				atEnd = true;
				isComplete = true;
				if (onComplete != null)
				{
					onComplete();
				}
			}
			isKilled = true;
		}

		internal static float Evaluate(Ease ease, float p)
		{
			const float half = Mathf.PI / 2;
			switch (ease)
			{
				case Ease.Linear: return p;
				case Ease.InSine: return 1 - Mathf.Cos(p * half);
				case Ease.OutSine: return Mathf.Sin(p * half);
				case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * p) - 1) / 2;
				case Ease.InCubic: return p * p * p;
				case Ease.OutCubic: return 1 - Mathf.Pow(1 - p, 3);
				case Ease.InOutCubic: return p < 0.5f ? 4 * p * p * p : 1 - Mathf.Pow(2 - 2 * p, 3) / 2;
				case Ease.InQuint: return Mathf.Pow(p, 5);
				case Ease.OutQuint: return 1 - Mathf.Pow(1 - p, 5);
				case Ease.InOutQuint: return p < 0.5f ? 16 * Mathf.Pow(p, 5) : 1 - Mathf.Pow(2 - 2 * p, 5) / 2;
				case Ease.InCirc: return 1 - Mathf.Sqrt(1 - p * p);
				case Ease.OutCirc: return Mathf.Sqrt(1 - (p - 1) * (p - 1));
				case Ease.InOutCirc:
					return p < 0.5f
						? (1 - Mathf.Sqrt(1 - 4 * p * p)) / 2
						: (Mathf.Sqrt(1 - (2 - 2 * p) * (2 - 2 * p)) + 1) / 2;
				default: return 1 - (1 - p) * (1 - p); // OutQuad
			}
		}
	}

	// Tweens a Vector3 read and written through delegates (one-axis tweens use only x).
	public class Tweener : Tween
	{
		readonly Func<Vector3> getter;
		readonly Action<Vector3> setter;
		readonly Vector3 endParam;
		readonly bool rotation;
		Vector3 startValue, endValue, lerpEnd;

		internal Tweener(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration, bool rotation)
		{
			this.target = target;
			this.getter = getter;
			this.setter = setter;
			this.endParam = endValue;
			this.duration = duration;
			this.rotation = rotation;
		}

		internal override void Begin()
		{
			startValue = getter();
			endValue = relative ? startValue + endParam : endParam;
			lerpEnd = endValue;
			if (rotation && !relative)
			{
				// Shortest way per axis (RotateMode.Fast).
				lerpEnd = startValue + new Vector3(
					Shortest(endValue.x - startValue.x),
					Shortest(endValue.y - startValue.y),
					Shortest(endValue.z - startValue.z));
			}
		}

		static float Shortest(float angle)
		{
			angle %= 360;
			if (angle > 180)
			{
				angle -= 360;
			}
			else if (angle < -180)
			{
				angle += 360;
			}
			return angle;
		}

		internal override void Render(float position)
		{
			if (position >= duration)
			{
				setter(endValue);
			}
			else if (position <= 0)
			{
				setter(startValue);
			}
			else
			{
				float e = Evaluate(ease, position / duration);
				setter(startValue + (lerpEnd - startValue) * e);
			}
		}
	}

	// Plays tweens at given times of its own timeline.
	public sealed class Sequence : Tween
	{
		readonly List<Tween> tweens = new List<Tween>();
		readonly List<float> times = new List<float>();
		readonly List<float> shown = new List<float>();
		float lastTime;

		// Its own timeline is not eased.
		internal Sequence()
		{
		}

		public Sequence Append(Tween t)
		{
			return Insert(Duration(), t);
		}

		// At the start of the tween added just before.
		public Sequence Join(Tween t)
		{
			return Insert(lastTime, t);
		}

		public Sequence Insert(float atPosition, Tween t)
		{
			DOTween.GetTweens().Remove(t);
			t.sequence = this;
			tweens.Add(t);
			times.Add(atPosition);
			shown.Add(float.NaN);
			lastTime = atPosition;
			return this;
		}

		public override float Duration()
		{
			float length = 0;
			for (int i = 0; i < tweens.Count; i++)
			{
				length = Math.Max(length, times[i] + tweens[i].FullLength);
			}
			return length;
		}

		internal override void Begin()
		{
		}

		// A nested tween starts when the timeline first reaches it, and is set again only when its
		// own time changes.
		internal override void Render(float position)
		{
			for (int i = 0; i < tweens.Count; i++)
			{
				Tween t = tweens[i];
				float local = position - times[i];
				if (t.isKilled || (!t.started && local < 0))
				{
					continue;
				}
				local = Math.Min(Math.Max(local, 0f), t.FullLength);
				if (local != shown[i])
				{
					shown[i] = local;
					t.Goto(local);
				}
			}
		}

		internal override void DoKill(bool complete)
		{
			base.DoKill(complete);
			foreach (Tween t in tweens)
			{
				t.isKilled = true;
			}
		}
	}
}
