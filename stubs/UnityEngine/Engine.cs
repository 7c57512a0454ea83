// Stand-in for the Unity engine's player loop: frames, messages, coroutines, scenes, Destroy and Instantiate (only what the game's scripts call).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour mOwner;
		internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal int mWait, mFrame;
		internal double mUntil;
		internal Coroutine mOn;
		internal bool mDone;

		internal Coroutine() { }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float mSeconds;

		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	/// <summary>Drives the stand-in: the host builds scenes, feeds input and runs frames through it.</summary>
	public static class Engine
	{
		const int WaitFrame = 1, WaitTime = 2, WaitEnd = 3, WaitRoutine = 4;
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>Seconds of one frame at timeScale 1.</summary>
		public static float FrameTime = 0.02f;
		/// <summary>Plain-text file PlayerPrefs lives in (loaded on Reset, written on every Set).</summary>
		public static string PrefsPath = "player.prefs";
		public static bool QuitRequested;
		public static RuntimePlatform Platform = RuntimePlatform.Android;
		/// <summary>Exceptions thrown by scripts' messages and coroutines (also written to standard error); the frame goes on, as in Unity.</summary>
		public static readonly List<string> Errors = new List<string>();
		/// <summary>Labels of the GUI.Button calls made during the last frame's OnGUI.</summary>
		public static readonly List<string> GUIButtons = new List<string>();

		internal static int sGen, sFrame, sWidth = 768, sHeight = 1024;
		internal static double sTime, sUnscaled;
		internal static float sDelta, sTimeScale = 1f;
		internal static readonly List<GameObject> sObjects = new List<GameObject>();
		internal static readonly HashSet<KeyCode> sKeys = new HashSet<KeyCode>();
		internal static bool sHasTouch;
		internal static Touch sTouch;
		internal static Vector3 sMouse;
		internal static string sClick, sPendingLevel;
		static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<Type, FieldInfo[]> sFields = new Dictionary<Type, FieldInfo[]>();
		static readonly MethodInfo sMemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static bool sBuilding;
		static GameObject sMouseTarget;

		public static IEnumerable<GameObject> Objects { get { return sObjects.ToArray(); } }

		/// <summary>Forgets every object, prefab, scene, coroutine and input; time, physics settings, screen and platform go back to defaults; PlayerPrefs reload.</summary>
		public static void Reset()
		{
			sGen++;
			sObjects.Clear();
			sCoroutines.Clear();
			sScenes.Clear();
			sPendingLevel = null;
			sFrame = 0;
			sTime = sUnscaled = 0;
			sDelta = 0f;
			sTimeScale = 1f;
			sKeys.Clear();
			sHasTouch = false;
			sMouse = Vector3.zero;
			sClick = null;
			sMouseTarget = null;
			sBuilding = false;
			Physics.Reset();
			sWidth = 768;
			sHeight = 1024;
			Screen.sleepTimeout = 0;
			Platform = RuntimePlatform.Android;
			QuitRequested = false;
			Errors.Clear();
			GUIButtons.Clear();
			// Unlike Unity, whose Random starts from a different seed on each run, every Reset
			// reseeds it with 1, so runs given the same input repeat.
			Seed(1);
			PlayerPrefs.Load();
			// The plug-ins' stand-ins start afresh too, as in a new run of the app.
			UnityEngine.Advertisements.Advertisement.Clear();
			UnityEngine.Advertisements.UnityAds.Clear();
			global::FB.Clear();
			global::FlurryAppManager.Clear();
			global::GameCenterManager.Clear();
			global::PlayGameServices.Clear();
		}

		public static void Seed(int seed) { Random.sRandom = new System.Random(seed); }

		public static void RegisterScene(string name, Action build) { sScenes[name] = build; }

		public static GameObject CreatePrefab(string name) { return new GameObject(name, false); }

		public static void PressKey(KeyCode key) { sKeys.Add(key); }

		public static void SetTouch(Vector2 screenPosition, TouchPhase phase)
		{
			sHasTouch = true;
			sTouch = new Touch(screenPosition, phase);
			sMouse = screenPosition;
		}

		public static void ClickGUI(string label) { sClick = label; }

		public static void SetApplicationPaused(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours()) if (Alive(b)) Send(b, "OnApplicationPause", paused);
		}

		public static void SetScreen(int width, int height)
		{
			sWidth = width;
			sHeight = height;
		}

		/// <summary>One frame: Start, physics, touch-driven OnMouseDown/Up, Update, coroutines, OnGUI, end-of-frame coroutines, pending scene load; then the frame's input is cleared.</summary>
		public static void Frame()
		{
			// Only Start, Update and OnGUI are sent, each once per frame; unlike Unity there is no
			// FixedUpdate or LateUpdate, OnGUI is not called once per GUI event, and physics takes
			// one step covering the whole scaled frame time.
			sFrame++;
			sDelta = FrameTime * sTimeScale;
			sTime += sDelta;
			sUnscaled += FrameTime;

			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.mStarted || !b.mAwoken || !Runs(b)) continue;
				b.mStarted = true;
				if (Send(b, "Start") is IEnumerator routine) StartCoroutine(b, routine);
			}
			if (sDelta > 0f) Physics.Step(sDelta);
			MouseMessages();
			foreach (MonoBehaviour b in Behaviours()) if (b.mStarted && Runs(b)) Send(b, "Update");
			Resume(false);
			GUIButtons.Clear();
			foreach (MonoBehaviour b in Behaviours()) if (b.mAwoken && Runs(b)) Send(b, "OnGUI");
			Resume(true);
			if (sPendingLevel != null) LoadPendingLevel();
			sKeys.Clear();
			sHasTouch = false;
			sClick = null;
		}

		static void MouseMessages()
		{
			// Only touch input drives these messages, and only OnMouseDown and OnMouseUp are sent;
			// Unity also sends OnMouseDrag, OnMouseEnter, OnMouseOver, OnMouseExit and
			// OnMouseUpAsButton, which this stub never does.
			if (!sHasTouch) return;
			if (sTouch.phase == TouchPhase.Began)
			{
				Camera cam = Camera.main;
				RaycastHit hit;
				sMouseTarget = cam != null && Physics.Raycast(cam.ScreenPointToRay(sMouse), out hit) ? hit.transform.gameObject : null;
				SendToObject(sMouseTarget, "OnMouseDown");
			}
			else if (sTouch.phase == TouchPhase.Ended || sTouch.phase == TouchPhase.Canceled)
			{
				SendToObject(sMouseTarget, "OnMouseUp");
				sMouseTarget = null;
			}
		}

		internal static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in sObjects)
				foreach (Component c in go.mComponents)
					if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}

		internal static bool Alive(Component c) { return !c.IsDead && !c.mGameObject.IsDead && c.mGameObject.mInScene; }

		static bool Runs(Behaviour b) { return Alive(b) && b.enabled && b.gameObject.activeInHierarchy; }

		/// <summary>Messages to every behaviour of an active, live scene object.</summary>
		internal static void SendToObject(GameObject go, string message, params object[] args)
		{
			if (go == null || !go.mInScene || !go.activeInHierarchy) return;
			foreach (Component c in go.mComponents.ToArray())
				if (c is MonoBehaviour mb && Alive(mb)) Send(mb, message, args);
		}

		/// <summary>Calls the message by name (private too, most derived first); returns what it returned.</summary>
		internal static object Send(MonoBehaviour target, string message, params object[] args)
		{
			Type type = target.GetType();
			MethodInfo method;
			if (!sMethods.TryGetValue((type, message), out method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(Declared))
						if (m.Name == message && m.GetParameters().Length <= 1) { method = m; break; }
				sMethods[(type, message)] = method;
			}
			if (method == null) return null;
			try
			{
				return method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException ?? e);
				return null;
			}
		}

		internal static void Report(Exception e) { Report(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace); }

		internal static void Report(string error)
		{
			Errors.Add(error);
			Console.Error.WriteLine(error);
		}

		// ---- Awake ----

		internal static void TryAwake(MonoBehaviour b)
		{
			if (sBuilding || b.mAwoken || !Alive(b) || !b.gameObject.activeInHierarchy) return;
			b.mAwoken = true;
			Send(b, "Awake");
		}

		internal static void AwakeTree(GameObject go)
		{
			if (go.IsDead || !go.activeInHierarchy) return;
			foreach (Component c in go.mComponents.ToArray())
				if (c is MonoBehaviour mb) TryAwake(mb);
			foreach (Transform child in go.transform.mChildren.ToArray()) AwakeTree(child.gameObject);
		}

		internal static void SetInScene(GameObject go, bool inScene)
		{
			go.mInScene = inScene;
			if (inScene) sObjects.Add(go);
			else sObjects.Remove(go);
			foreach (Transform child in go.transform.mChildren) SetInScene(child.gameObject, inScene);
			if (inScene) AwakeTree(go);
			else StopCoroutinesUnder(go.transform);
		}

		// ---- Coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!Alive(owner) || !owner.gameObject.activeInHierarchy)
			{
				Report("Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive or destroyed.");
				return null;
			}
			var c = new Coroutine { mOwner = owner };
			c.mStack.Push(routine);
			sCoroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			while (!c.mDone)
			{
				IEnumerator top = c.mStack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Report(e);
					Finish(c);
					return;
				}
				if (c.mDone) return;
				if (!more)
				{
					c.mStack.Pop();
					if (c.mStack.Count == 0) Finish(c);
					continue;
				}
				object y = top.Current;
				c.mFrame = sFrame;
				if (y is IEnumerator nested) { c.mStack.Push(nested); continue; }
				if (y is WaitForSeconds w) { c.mWait = WaitTime; c.mUntil = sTime + w.mSeconds; }
				else if (y is WaitForEndOfFrame) c.mWait = WaitEnd;
				else if (y is Coroutine other) { c.mWait = WaitRoutine; c.mOn = other; }
				else c.mWait = WaitFrame;
				return;
			}
		}

		static void Finish(Coroutine c)
		{
			c.mDone = true;
			sCoroutines.Remove(c);
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in sCoroutines.ToArray())
			{
				if (c.mDone) continue;
				if (!Alive(c.mOwner) || !c.mOwner.gameObject.activeInHierarchy) { Finish(c); continue; }
				bool ready = endOfFrame ? c.mWait == WaitEnd
					: c.mWait == WaitFrame ? c.mFrame < sFrame
					: c.mWait == WaitTime ? c.mFrame < sFrame && sTime >= c.mUntil - 1e-6
					: c.mWait == WaitRoutine && (c.mOn == null || c.mOn.mDone);
				if (ready) Step(c);
			}
		}

		internal static void StopCoroutines(Predicate<Coroutine> which)
		{
			foreach (Coroutine c in sCoroutines) if (which(c)) c.mDone = true;
			sCoroutines.RemoveAll(c => c.mDone);
		}

		internal static void StopCoroutinesUnder(Transform root)
		{
			StopCoroutines(c => c.mOwner.mGameObject.transform.IsSelfOrChildOf(root));
		}

		// ---- Scenes ----

		static void LoadPendingLevel()
		{
			string name = sPendingLevel;
			sPendingLevel = null;
			Action build;
			if (!sScenes.TryGetValue(name, out build))
			{
				Report("Level '" + name + "' couldn't be loaded because it is not registered.");
				return;
			}
			foreach (GameObject go in sObjects.ToArray())
				if (ReferenceEquals(go.transform.parent, null) && !go.mKeep) Destroy(go);
			sBuilding = true;
			try
			{
				build();
			}
			catch (Exception e)
			{
				Report(e);
			}
			finally
			{
				sBuilding = false;
			}
			// Unity also sends OnLevelWasLoaded to scripts after a level loads; this stub sends no
			// such message.
			foreach (GameObject go in sObjects.ToArray())
				if (ReferenceEquals(go.transform.parent, null)) AwakeTree(go);
		}

		// ---- Destroy ----

		internal static void Destroy(Object obj)
		{
			// Unity delays destruction until after the current frame's Update loop, but here
			// OnDestroy runs inside the call and the object, its children and components equal
			// null and leave the scene list at once.
			if (obj == null) return;
			if (obj is GameObject go)
			{
				go.transform.Attach(null);
				MarkDestroyed(go);
				sObjects.RemoveAll(g => g.mDestroyed);
			}
			else if (obj is Component c)
			{
				// Unity logs an error when asked to destroy a Transform; this stub returns
				// silently.
				if (c is Transform) return;
				if (c is MonoBehaviour mb && mb.mAwoken) Send(mb, "OnDestroy");
				c.mDestroyed = true;
				c.mGameObject.mComponents.Remove(c);
				if (c is MonoBehaviour) StopCoroutines(r => ReferenceEquals(r.mOwner, c));
			}
			else obj.mDestroyed = true;
		}

		static void MarkDestroyed(GameObject go)
		{
			foreach (Component c in go.mComponents.ToArray())
				if (c is MonoBehaviour mb && mb.mAwoken) Send(mb, "OnDestroy");
			go.mDestroyed = true;
			foreach (Component c in go.mComponents) c.mDestroyed = true;
			foreach (Transform child in go.transform.mChildren) MarkDestroyed(child.gameObject);
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// Unity can instantiate any Object, such as a material, but this stub throws for
			// anything that is not a GameObject or a component.
			if (source == null) throw new ArgumentException("Only GameObjects and components can be instantiated.");
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			copy.transform.localEulerAngles = source.transform.eulerAngles;
			var done = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			foreach (Object o in map.Values)
				if (o is Component c && !(c is Transform)) RemapFields(c, map, done);
			SetInScene(copy, true);
			return original is Component oc ? map[oc] : copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, false);
			go.layer = source.layer;
			go.mActive = source.mActive;
			Transform t = go.transform, st = source.transform;
			t.localPosition = st.localPosition;
			t.localScale = st.localScale;
			t.localEulerAngles = st.localEulerAngles;
			t.Attach(parent);
			map[source] = go;
			map[st] = t;
			foreach (Component c in source.mComponents)
			{
				if (c is Transform) continue;
				Component k = c.CloneFor(go);
				go.mComponents.Add(k);
				map[c] = k;
			}
			foreach (Transform child in st.mChildren) CloneTree(child.gameObject, t, map);
			return go;
		}

		/// <summary>Points references to the source hierarchy at the copy, through lists, arrays and [Serializable] plain classes.</summary>
		static void RemapFields(object target, Dictionary<Object, Object> map, Dictionary<object, object> done)
		{
			for (Type t = target.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				FieldInfo[] fields;
				if (!sFields.TryGetValue(t, out fields)) sFields[t] = fields = t.GetFields(Declared);
				foreach (FieldInfo f in fields)
				{
					if (f.FieldType.IsPrimitive || f.FieldType.IsEnum) continue;
					object v = f.GetValue(target);
					object n = Remap(v, map, done);
					if (!ReferenceEquals(v, n)) f.SetValue(target, n);
				}
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map, Dictionary<object, object> done)
		{
			if (v == null || v is string || v is Delegate) return v;
			if (v is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
			if (done.TryGetValue(v, out object seen)) return seen;
			Type t = v.GetType();
			if (v is Array a)
			{
				var b = (Array)a.Clone();
				done[v] = b;
				if (!t.GetElementType().IsPrimitive)
					for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map, done), i);
				return b;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				done[v] = list;
				foreach (object item in (IList)v) list.Add(Remap(item, map, done));
				return list;
			}
			if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !t.FullName.StartsWith("System."))
			{
				object k = sMemberwiseClone.Invoke(v, null);
				done[v] = k;
				RemapFields(k, map, done);
				return k;
			}
			return v;
		}
	}
}
