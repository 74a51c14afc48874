// Stand-in of the Unity engine (UnityEngine) for running the game's scripts outside Unity:
// time, input, screen, saved preferences, and the rendering, audio and platform parts. Nothing is
// drawn or played: an animator trigger, a sound, a particle, a URL, the leaderboard and Quit each
// print one line instead.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = 1f / 60f;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1920;
		public static int height { get; internal set; } = 1080;
	}

	public enum KeyCode
	{
		UpArrow, DownArrow, RightArrow, LeftArrow, A, D, S, W
	}

	/// <summary>The state that the host set, compared with the previous frame's for Down and Up.</summary>
	public static class Input
	{
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		internal static HashSet<string> buttons = new HashSet<string>(), lastButtons = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static bool mouse, lastMouse;

		public static Vector3 mousePosition { get; internal set; }

		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return !buttons.Contains(buttonName) && lastButtons.Contains(buttonName); }
		public static bool GetMouseButton(int button) { return button == 0 && mouse; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouse && !lastMouse; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouse && lastMouse; }

		internal static void Set<T>(HashSet<T> held, T item, bool down)
		{
			if (down) held.Add(item);
			else held.Remove(item);
		}

		internal static void EndFrame()
		{
			lastKeys = new HashSet<KeyCode>(keys);
			lastButtons = new HashSet<string>(buttons);
			lastMouse = mouse;
		}

		internal static void Clear()
		{
			keys.Clear();
			buttons.Clear();
			axes.Clear();
			mouse = false;
			EndFrame();
			mousePosition = Vector3.zero;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>Kept in the file that the host names (a line per key), so that progress survives a restart.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		internal static void Open(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
		}

		static void Write()
		{
			if (file == null) return;
			var lines = new List<string>();
			foreach (var pair in values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(file, lines);
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			return values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value.ToString(CultureInfo.InvariantCulture);
			Write();
		}

		public static void DeleteAll()
		{
			values.Clear();
			Write();
		}
	}

	public class Material
	{
		internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string name, Color value) { colors[name] = value; }
		public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float f) ? f : 0f; }
	}

	public class Renderer : Component
	{
		Material mMaterial;
		public Material material { get { return mMaterial ?? (mMaterial = new Material()); } }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
	}

	public class Animator : Behaviour
	{
		public void SetTrigger(string name) { Console.WriteLine("Animator " + gameObject.name + ": " + name); }
	}

	public class AudioClip : Object
	{
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		/// <summary>Prints the clip's name where the sound would be heard.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
		{
			if (AudioListener.volume * volume > 0) Console.WriteLine("Sound: " + clip.name);
		}
	}

	public class ParticleSystem : Component
	{
		[Obsolete("startColor property is deprecated. Use main.startColor instead.")]
		public Color startColor = Color.white;

		public void Emit(int count) { Console.WriteLine("Particles: " + gameObject.name + " (" + tag + ") x" + count); }
	}

	public class Sprite : Object
	{
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class Application
	{
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }

		public static void Quit()
		{
			Console.WriteLine("Quit");
			Engine.quit = true;
		}
	}

	/// <summary>The platform's social service (Game Center, Google Play): a stand-in that prints what was asked of it.</summary>
	public static class Social
	{
		public static void ShowLeaderboardUI() { Console.WriteLine("Leaderboard: shown"); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
}
