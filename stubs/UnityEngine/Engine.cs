// Stand-in of the Unity engine (UnityEngine) for running the game's scripts outside Unity:
// the player loop. The host (the start, the tests) builds a scene, then runs frames with Engine
// and sets the input and the screen size through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<Transform> roots = new List<Transform>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static int frameCount;

		/// <summary>Set once the game has called Application.Quit.</summary>
		public static bool quit { get; internal set; }

		/// <summary>Unloads the scene and starts time, input and the random sequence anew; PlayerPrefs stay.</summary>
		public static void Reset()
		{
			foreach (Transform root in roots)
				foreach (GameObject go in AllObjects(root))
				{
					go.destroyed = true;
					foreach (Component c in go.components) c.destroyed = true;
				}
			roots.Clear();
			coroutines.Clear();
			Physics.contacts.Clear();
			frameCount = 0;
			Time.time = 0;
			Input.Clear();
			Random.Seed();
			AudioListener.volume = 1;
			Cursor.visible = true;
			quit = false;
		}

		/// <summary>One frame: pending Starts, every Update, the coroutines, then the trigger events.</summary>
		public static void Frame()
		{
			frameCount++;
			Time.time = (float)(frameCount * (double)Time.deltaTime);
			List<MonoBehaviour> behaviours = Components<MonoBehaviour>();
			foreach (MonoBehaviour mb in behaviours)
				if (!mb.started && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy)
				{
					mb.started = true;
					mb.Send("Start");
				}
			foreach (MonoBehaviour mb in behaviours)
				if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy) mb.Send("Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.Ready()) c.Step();
			coroutines.RemoveAll(c => c.done);
			Physics.Triggers();
			Input.EndFrame();
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count && !quit; i++) Frame();
		}

		public static void Seconds(float seconds)
		{
			Frames((int)Math.Round(seconds / Time.deltaTime));
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void SetKey(KeyCode key, bool held) { Input.Set(Input.keys, key, held); }
		public static void SetButton(string button, bool held) { Input.Set(Input.buttons, button, held); }
		public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }
		public static void SetMouse(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }
		public static void SetMouseButton(bool held) { Input.mouse = held; }

		/// <summary>PlayerPrefs are read from and written to this file; null keeps them in memory.</summary>
		public static void UsePrefsFile(string path) { PlayerPrefs.Open(path); }

		/// <summary>Each colour, then each number, set on the material, as its name and value.</summary>
		public static IEnumerable<string> Properties(Material material)
		{
			foreach (var pair in material.colors) yield return pair.Key + " " + pair.Value;
			foreach (var pair in material.floats) yield return pair.Key + " " + pair.Value.ToString("F3", CultureInfo.InvariantCulture);
		}

		/// <summary>Awake and OnEnable, object by object in hierarchy order, or OnDisable, as the object's state changed.</summary>
		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (!wasActive && now) Activate(go);
			else if (wasActive && !now) Deactivate(go);
		}

		static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb) mb.Wake();
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Activate(child.gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb)
				{
					mb.Disable();
					mb.StopAllCoroutines();
				}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
		}

		/// <summary>Objects active in the hierarchy, depth first from the roots (or from one object).</summary>
		internal static List<GameObject> ActiveObjects(Transform from = null)
		{
			var found = new List<GameObject>();
			if (from == null)
			{
				foreach (Transform root in roots.ToArray()) Collect(root, found, true);
			}
			else if (from.gameObject.activeInHierarchy) Collect(from, found, true);
			return found;
		}

		/// <summary>The components of type T on objects active in the hierarchy, in hierarchy order.</summary>
		internal static List<T> Components<T>(Transform from = null)
		{
			var found = new List<T>();
			foreach (GameObject go in ActiveObjects(from))
				foreach (Component c in go.components)
					if (c is T t) found.Add(t);
			return found;
		}

		static List<GameObject> AllObjects(Transform from)
		{
			var found = new List<GameObject>();
			Collect(from, found, false);
			return found;
		}

		static void Collect(Transform t, List<GameObject> found, bool activeOnly)
		{
			if (activeOnly && !t.gameObject.activeSelf) return;
			found.Add(t.gameObject);
			foreach (Transform child in t.children) Collect(child, found, activeOnly);
		}

		/// <summary>As in Unity, an exception in a script is printed and the frame goes on.</summary>
		internal static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Console.WriteLine((e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).ToString());
			}
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		object waitingFor;
		int yieldFrame;
		float until;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready()
		{
			if (Engine.frameCount <= yieldFrame) return false;
			if (waitingFor is WaitForSeconds) return Time.time >= until - 0.0001f;
			if (waitingFor is Coroutine c) return c.done;
			if (waitingFor is CustomYieldInstruction y) return !y.keepWaiting;
			return true;
		}

		/// <summary>Runs the routine to its next yield.</summary>
		internal void Step()
		{
			bool more = false;
			Engine.Guard(() => more = routine.MoveNext());
			if (!more)
			{
				done = true;
				return;
			}
			waitingFor = routine.Current;
			yieldFrame = Engine.frameCount;
			if (waitingFor is WaitForSeconds w) until = Time.time + w.seconds;
		}
	}
}
