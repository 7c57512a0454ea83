using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Does the Unity player's part: starts the first scene, runs frames at a fixed step and plays typed
/// commands, one a line.
/// </summary>
public static class GamePlayer
{
	public static readonly string Help = "commands: tap NAME | hold NAME SECONDS | key KEYCODE | wait SECONDS | show [NAME] | pause | resume | quit";

	/// <summary>
	/// A fresh start: the engine forgets everything, then the first scene is built and played to
	/// the main menu.
	/// </summary>
	public static void Start(string prefsPath)
	{
		Engine.PrefsPath = prefsPath;
		Engine.Reset();
		Scenes.ApplyProjectSettings();
		Scenes.First();
		Wait(0.2f);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.QuitRequested; i++)
		{
			Engine.Frame();
		}
	}

	public static void Wait(float seconds)
	{
		Frames(Mathf.Max(1, (int)Math.Round(seconds / Engine.FrameTime)));
	}

	/// <summary>
	/// The active object of that name; the last one built wins, as windows are built over the rest.
	/// </summary>
	public static GameObject Find(string name)
	{
		return Engine.Objects.LastOrDefault(go => go.name == name && go.activeInHierarchy);
	}

	static Vector2 ScreenPoint(GameObject go)
	{
		Vector3 point = go.transform.position;
		BoxCollider collider = go.GetComponent<BoxCollider>();
		if (collider != null)
		{
			point += collider.center;
		}
		Vector3 screen = Camera.main.WorldToScreenPoint(point);
		return new Vector2(screen.x, screen.y);
	}

	/// <summary>
	/// A finger on the object for the given time; with no such object, the GUI button of that label.
	/// </summary>
	public static bool Tap(string name, float seconds = 0)
	{
		GameObject go = Find(name);
		if (go == null || Camera.main == null)
		{
			Engine.ClickGUI(name);
			Frames(1);
			return false;
		}
		Vector2 point = ScreenPoint(go);
		Engine.SetTouch(point, TouchPhase.Began);
		Frames(1);
		for (int i = 1; i < seconds / Engine.FrameTime; i++)
		{
			Engine.SetTouch(point, TouchPhase.Stationary);
			Frames(1);
		}
		Engine.SetTouch(point, TouchPhase.Ended);
		Frames(1);
		// Buttons act a tenth of a second after the tap.
		Wait(0.2f);
		return true;
	}

	public static string Show()
	{
		StringBuilder text = new StringBuilder();
		foreach (tk2dTextMesh label in Engine.Objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<tk2dTextMesh>()).Where(mesh => mesh != null))
		{
			text.AppendLine(label.name + ": " + label.text);
		}
		foreach (string button in Engine.GUIButtons)
		{
			text.AppendLine("GUI button: " + button);
		}
		return text.ToString();
	}

	public static string Show(string name)
	{
		GameObject go = Find(name) ?? Engine.Objects.LastOrDefault(item => item.name == name);
		if (go == null)
		{
			return "no object " + name + "\n";
		}
		StringBuilder text = new StringBuilder();
		text.AppendLine(Describe(go));
		foreach (Transform child in go.transform)
		{
			text.AppendLine("  " + Describe(child.gameObject));
		}
		return text.ToString();
	}

	static string Describe(GameObject go)
	{
		tk2dTextMesh label = go.GetComponent<tk2dTextMesh>();
		return go.name + (go.activeInHierarchy ? " shown" : " hidden") + " at " + go.transform.position + (label != null ? " text \"" + label.text + "\"" : "");
	}

	/// <summary>
	/// Plays one typed command; what the game logs meanwhile goes to the console as it happens.
	/// </summary>
	public static void Execute(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		string rest = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "tap":
				Tap(rest);
				break;
			case "hold":
				int split = rest.LastIndexOf(' ');
				Tap(rest.Substring(0, split), float.Parse(rest.Substring(split + 1), CultureInfo.InvariantCulture));
				break;
			case "key":
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
				Frames(1);
				break;
			case "wait":
				Wait(float.Parse(rest, CultureInfo.InvariantCulture));
				break;
			case "show":
				output.Write(rest.Length == 0 ? Show() : Show(rest));
				break;
			case "pause":
				Engine.SetApplicationPaused(true);
				break;
			case "resume":
				Engine.SetApplicationPaused(false);
				Frames(1);
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				output.WriteLine(Help);
				break;
		}
	}
}
