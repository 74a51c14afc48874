// Stand-in of the Unity engine (UnityEngine) for running the game's scripts outside Unity:
// box colliders taken as axis-aligned world bounds, raycasts and trigger events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;

		internal virtual void Bounds(out Vector3 min, out Vector3 max)
		{
			min = max = transform.position;
		}

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		/// <summary>The axis-aligned bounds of the transformed box.</summary>
		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				var corner = new Vector3(i % 2 == 0 ? -0.5f : 0.5f, i / 2 % 2 == 0 ? -0.5f : 0.5f, i / 4 == 0 ? -0.5f : 0.5f);
				Vector3 p = transform.TransformPoint(center + Vector3.Scale(corner, size));
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}
	}

	/// <summary>Marks a body: trigger events need one on a collider's object or a parent.</summary>
	public class Rigidbody : Component
	{
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point;
	}

	public static class Physics
	{
		internal static readonly List<(Collider, Collider)> contacts = new List<(Collider, Collider)>();

		/// <summary>The nearest non-trigger collider within maxDistance; a box that holds the origin is skipped.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			foreach (Collider col in Engine.Components<Collider>())
			{
				if (col.isTrigger) continue;
				col.Bounds(out Vector3 min, out Vector3 max);
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				bool miss = false, inside = true;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis), lo = Axis(min, axis), hi = Axis(max, axis);
					inside &= o > lo && o < hi;
					if (Math.Abs(d) < 1e-9f)
					{
						miss = o < lo || o > hi;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (miss || inside || near > far || near < 0 || near > maxDistance) continue;
				if (!found || near < hitInfo.distance)
				{
					hitInfo = new RaycastHit { collider = col, distance = near, point = ray.origin + ray.direction * near };
					found = true;
				}
			}
			return found;
		}

		static float Axis(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

		/// <summary>OnTriggerEnter and OnTriggerExit where a trigger and a collider of another body begin or stop to overlap.</summary>
		internal static void Triggers()
		{
			List<Collider> cols = Engine.Components<Collider>();
			var bounds = new List<(Vector3, Vector3)>();
			var bodies = new List<Rigidbody>();
			foreach (Collider col in cols)
			{
				col.Bounds(out Vector3 min, out Vector3 max);
				bounds.Add((min, max));
				bodies.Add(col.attachedRigidbody);
			}
			var now = new List<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					if (!cols[i].isTrigger && !cols[j].isTrigger) continue;
					if (bodies[i] == null && bodies[j] == null || bodies[i] == bodies[j]) continue;
					if (Overlap(bounds[i], bounds[j])) now.Add((cols[i], cols[j]));
				}
			foreach (var pair in now)
				if (!Touching(contacts, pair)) Send("OnTriggerEnter", pair);
			foreach (var pair in contacts.ToArray())
				if (!Touching(now, pair) && cols.Contains(pair.Item1) && cols.Contains(pair.Item2)) Send("OnTriggerExit", pair);
			contacts.Clear();
			contacts.AddRange(now);
		}

		/// <summary>Whether the pair is in the list, in either order (the hierarchy order changes as objects move).</summary>
		static bool Touching(List<(Collider, Collider)> pairs, (Collider a, Collider b) pair)
		{
			return pairs.Contains(pair) || pairs.Contains((pair.b, pair.a));
		}

		static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b)
		{
			return a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y && a.min.z < b.max.z && a.max.z > b.min.z;
		}

		static void Send(string message, (Collider a, Collider b) pair)
		{
			foreach (Component c in pair.a.gameObject.components.ToArray())
				if (c is MonoBehaviour mb) mb.Send(message, pair.b);
			foreach (Component c in pair.b.gameObject.components.ToArray())
				if (c is MonoBehaviour mb) mb.Send(message, pair.a);
		}
	}
}
