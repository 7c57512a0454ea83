// Stand-in for the Unity engine's Time, Input, PlayerPrefs, Application, Screen, Debug, GUI, Camera, audio, animation and renderers (only what the game's scripts call).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)Engine.sTime; } }
		public static float deltaTime { get { return Engine.sDelta; } }
		public static float timeScale { get { return Engine.sTimeScale; } set { Engine.sTimeScale = value; } }
	}

	public enum KeyCode
	{
		None = 0,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Q = 113,
		Z = 122
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		internal Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }

		public Vector2 position { get; }
		public TouchPhase phase { get; }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.sKeys.Contains(key); }
		/// <summary>
		/// At most one touch exists here, whereas Unity reports every finger on the screen.
		/// </summary>
		public static int touchCount { get { return Engine.sHasTouch ? 1 : 0; } }
		public static Vector3 mousePosition { get { return Engine.sMouse; } }

		public static Touch GetTouch(int index)
		{
			if (!Engine.sHasTouch || index != 0) throw new ArgumentException("Index out of bounds.");
			return Engine.sTouch;
		}
	}

	/// <summary>Ints and strings by key, kept in the text file Engine.PrefsPath (one "key TAB type+value" a line).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> sData;

		static Dictionary<string, string> Data { get { if (sData == null) Load(); return sData; } }

		internal static void Load()
		{
			sData = new Dictionary<string, string>();
			if (!File.Exists(Engine.PrefsPath)) return;
			foreach (string line in File.ReadAllLines(Engine.PrefsPath))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) sData[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
			}
		}

		static void Write()
		{
			var sb = new StringBuilder();
			foreach (var kv in sData) sb.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
			File.WriteAllText(Engine.PrefsPath, sb.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v;
			return Data.TryGetValue(key, out v) && v.StartsWith("i") ? int.Parse(v.Substring(1), CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Data[key] = "i" + value.ToString(CultureInfo.InvariantCulture);
			// Each set rewrites the whole file at once, whereas Unity keeps changes in memory
			// until PlayerPrefs.Save or quit.
			Write();
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return Data.TryGetValue(key, out v) && v.StartsWith("s") ? v.Substring(1) : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Data[key] = "s" + value;
			Write();
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return Engine.Platform; } }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.sPendingLevel = name; }

		public static void Quit()
		{
			foreach (MonoBehaviour b in Engine.Behaviours()) if (Engine.Alive(b)) Engine.Send(b, "OnApplicationQuit");
			Engine.QuitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width { get { return Engine.sWidth; } }
		public static int height { get { return Engine.sHeight; } }
		/// <summary>
		/// Only stored and has no effect here, unlike Unity, where it controls when the device may
		/// sleep.
		/// </summary>
		public static int sleepTimeout { get; set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
		/// <summary>
		/// Writes exactly as Log does, with no warning mark, unlike Unity's console.
		/// </summary>
		public static void LogWarning(object message) { Console.WriteLine(message ?? "Null"); }
	}

	public static class GUI
	{
		/// <summary>True once, during the frame after Engine.ClickGUI(text).</summary>
		public static bool Button(Rect position, string text)
		{
			// The position is ignored and a button is matched only by its text, so of two buttons
			// with the same text only the first drawn reports the click, whereas Unity hit-tests
			// the rectangle.
			Engine.GUIButtons.Add(text);
			if (text != Engine.sClick) return false;
			Engine.sClick = null;
			return true;
		}
	}

	/// <summary>Always maps as a 2D orthographic camera: world = position + (screen - screen centre) * 2 * orthographicSize / Screen.height.</summary>
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;

		/// <summary>The first enabled Camera of an active scene object.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.sObjects)
					if (go.activeInHierarchy)
						foreach (Component c in go.mComponents)
							if (c is Camera cam && cam.enabled) return cam;
				return null;
			}
		}

		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 c = transform.position;
			float k = UnitsPerPixel;
			var origin = new Vector3(c.x + (position.x - Screen.width / 2f) * k, c.y + (position.y - Screen.height / 2f) * k, c.z);
			// The ray always points along +z whatever the camera's rotation, whereas Unity uses
			// the camera's forward direction.
			return new Ray(origin, new Vector3(0f, 0f, 1f));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float k = UnitsPerPixel;
			return new Vector3((position.x - c.x) / k + Screen.width / 2f, (position.y - c.y) / k + Screen.height / 2f, position.z - c.z);
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; }
	}

	/// <summary>isPlaying turns false once the clip's length in frame time (unscaled) has passed since Play.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool mPlaying;
		double mStart;

		public bool isPlaying
		{
			get { return mPlaying && clip != null && (loop || Engine.sUnscaled - mStart < clip.length - 1e-6); }
		}

		public void Play()
		{
			mPlaying = true;
			mStart = Engine.sUnscaled;
		}

		public void Stop() { mPlaying = false; }
	}

	public class AnimationClip : Object
	{
		public AnimationClip(string name) { this.name = name; }
	}

	/// <summary>Records what was played; clips have no length, so the last one played counts as playing.</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		string mPlaying;

		public bool Play()
		{
			if (clip == null) return false;
			mPlaying = clip.name;
			return true;
		}

		public bool Play(string animation)
		{
			mPlaying = animation;
			return true;
		}

		public bool IsPlaying(string name) { return mPlaying == name; }
	}

	public class ParticleSystem : Component
	{
		public float playbackSpeed = 1f;
	}

	public class MeshRenderer : Component
	{
		public bool enabled = true;
	}
}
