using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The start's scene, built on a preferences file of its own and driven with the start's typed
/// commands; what the game prints is kept.
/// </summary>
public sealed class Game : IDisposable
{
	public Scene Scene;
	readonly string prefs = Path.GetTempFileName();
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	/// <summary>Saved progress is given as key, value, key, value ...</summary>
	public Game(bool portrait = false, params object[] saved)
	{
		Engine.UsePrefsFile(prefs);
		for (int i = 0; i < saved.Length; i += 2)
			PlayerPrefs.SetInt((string)saved[i], (int)saved[i + 1]);
		Console.SetOut(output);
		Scene = Scene.Build(portrait, prefs);
	}

	/// <summary>The same preferences, the scene built anew, as at the next start of the game.</summary>
	public void Restart(bool portrait = false)
	{
		Scene = Scene.Build(portrait, prefs);
	}

	public void Run(params string[] commands)
	{
		foreach (string command in commands)
			Scene.Run(command);
	}

	/// <summary>The output printed since the last call.</summary>
	public string Printed()
	{
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}

	/// <summary>Past the logo and the intro, to the main menu.</summary>
	public void ToMenu()
	{
		Run("wait 0.1", "click Logo", "wait 6.5");
	}

	/// <summary>From the main menu's Play until the cube has landed.</summary>
	public void Play()
	{
		ToMenu();
		Run("click Play", "wait 5.5");
	}

	public GameObject Object(string name)
	{
		return Scene.Find(name);
	}

	public T Get<T>(string name)
	{
		return Scene.Find(name).GetComponent<T>();
	}

	public Vector3 Position(string name)
	{
		return Object(name).transform.position;
	}

	public string Text(string name)
	{
		return Get<Text>(name).text;
	}

	public Color FaceColor(string face)
	{
		return Get<Renderer>(face).material.color;
	}

	public int Saved(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}
}
