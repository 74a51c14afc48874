// The start: builds the game's scene (Scene.cs) as Unity would load it, then runs frames and reads
// typed commands from standard input, one a line, printing what the game shows.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		int prefs = Array.IndexOf(args, "--prefs");
		Scene scene = Scene.Build(Array.IndexOf(args, "--portrait") >= 0, prefs >= 0 && prefs + 1 < args.Length ? args[prefs + 1] : "game.prefs");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			scene.Run(line);
	}
}

public partial class Scene
{
	/// <summary>Carries out one typed command; see the README for the list.</summary>
	public void Run(string line)
	{
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
			return;
		try
		{
			switch (w[0])
			{
			case "wait":
				Engine.Seconds(Number(w[1]));
				break;
			case "key":
				var key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1]);
				HoldOneFrame(held => Engine.SetKey(key, held));
				break;
			case "swipe":
				Swipe(w[1], w.Length > 2 && w[2] == "short");
				break;
			case "click":
				GameObject target = Find(w[1], true);
				Button button = target == null ? null : target.GetComponent<Button>();
				if (button != null && button.enabled && button.interactable)
					button.onClick.Invoke();
				else
					Console.WriteLine("Nothing to click: " + w[1]);
				break;
			case "hover":
				var enter = Handler<IPointerEnterHandler>(w[1]);
				if (enter != null)
					enter.OnPointerEnter(new PointerEventData());
				break;
			case "leave":
				var exit = Handler<IPointerExitHandler>(w[1]);
				if (exit != null)
					exit.OnPointerExit(new PointerEventData());
				break;
			case "mouse":
				Engine.SetMouse(Number(w[1]), Number(w[2]));
				if (w.Length > 3)
					Engine.SetMouseButton(w[3] == "down");
				Engine.Frame();
				break;
			case "axis":
				Engine.SetAxis(w[1], Number(w[2]));
				Engine.Frame();
				break;
			case "press":
				HoldOneFrame(held => Engine.SetButton(w[1], held));
				break;
			case "show":
				if (w.Length > 1)
					Show(w[1]);
				else
					Show();
				break;
			default:
				Console.WriteLine("Unknown command: " + line);
				break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			Console.WriteLine("Cannot read: " + line);
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>A key or button held for one frame, then released for one.</summary>
	static void HoldOneFrame(Action<bool> set)
	{
		set(true);
		Engine.Frame();
		set(false);
		Engine.Frame();
	}

	/// <summary>The pointer handler on the active object of that name, if any and enabled: the event system skips a disabled behaviour.</summary>
	T Handler<T>(string name)
	{
		GameObject go = Find(name, true);
		T handler = go == null ? default(T) : go.GetComponent<T>();
		return handler is Behaviour behaviour && !behaviour.enabled ? default(T) : handler;
	}

	/// <summary>A drag from the screen's centre: long, or short and released at once.</summary>
	void Swipe(string direction, bool isShort)
	{
		float length = (isShort ? 0.05f : 0.2f) * Screen.height, x = Screen.width / 2f, y = Screen.height / 2f;
		int dx = direction == "right" ? 1 : direction == "left" ? -1 : 0, dy = direction == "up" ? 1 : direction == "down" ? -1 : 0;
		if (dx == 0 && dy == 0)
			throw new ArgumentException(direction);
		Engine.SetMouse(x, y);
		Engine.SetMouseButton(true);
		Engine.Frame();
		Engine.SetMouse(x + dx * length, y + dy * length);
		Engine.Frame();
		Engine.SetMouseButton(false);
		Engine.Frame();
	}

	/// <summary>The object of that name, the active one first.</summary>
	public GameObject Find(string name, bool activeOnly = false)
	{
		GameObject found = null;
		foreach (GameObject go in objects)
			if (go.name == name)
			{
				if (go.activeInHierarchy)
					return go;
				if (found == null && !activeOnly)
					found = go;
			}
		return found;
	}

	/// <summary>The cube and its faces, then every active text.</summary>
	void Show()
	{
		GameObject cube = Find("Cube");
		Console.WriteLine("Cube at " + cube.transform.position + (cube.activeInHierarchy ? "" : " (hidden)"));
		foreach (CubeSide side in cube.GetComponent<CubeController>().sides)
			Console.WriteLine("  " + side.name + " face: " + side.currentDirection + ", " + side.GetColor());
		foreach (GameObject go in objects)
			if (go.activeInHierarchy && go.GetComponent<Text>() != null && go.GetComponent<Text>().text != "")
				Console.WriteLine(go.name + ": " + go.GetComponent<Text>().text);
	}

	void Show(string name)
	{
		GameObject go = Find(name);
		if (go == null)
		{
			Console.WriteLine("No object: " + name);
			return;
		}
		string text = name + ": position " + go.transform.position + ", rotation " + go.transform.eulerAngles + ", scale " + go.transform.localScale + (go.activeInHierarchy ? ", active" : ", inactive");
		if (go.GetComponent<Renderer>() != null)
			foreach (string property in Engine.Properties(go.GetComponent<Renderer>().material))
				text += ", " + property;
		if (go.GetComponent<Graphic>() != null)
			text += ", colour " + go.GetComponent<Graphic>().color;
		if (go.GetComponent<Camera>() != null)
			text += ", size " + go.GetComponent<Camera>().orthographicSize;
		Console.WriteLine(text);
	}
}
