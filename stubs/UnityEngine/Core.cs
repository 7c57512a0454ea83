// Stand-in for the Unity engine's Object, GameObject, Component, Behaviour, MonoBehaviour and Transform (only what the game's scripts call).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class Object
	{
		static int sNextId;
		internal int mId = ++sNextId;
		internal bool mDestroyed;
		string mName;

		public virtual string name { get { return mName; } set { mName = value; } }

		internal virtual bool IsDead { get { return mDestroyed; } }

		internal static int NextId() { return ++sNextId; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.IsDead; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

		public override int GetHashCode() { return mId; }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Takes effect at once: from then on the object and, for a GameObject, its children and components equal null.</summary>
		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		/// <summary>Copies a GameObject (or a component's GameObject) with its children and components into the scene.</summary>
		public static Object Instantiate(Object original) { return Engine.Instantiate(original); }

		/// <summary>
		/// For an object under a parent, this stub keeps that object's whole root hierarchy; Unity
		/// keeps only root objects and only warns when given a child.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			Transform t = go.transform;
			while (!ReferenceEquals(t.parent, null)) t = t.parent;
			t.gameObject.mKeep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActive = true, mInScene, mKeep;
		internal int mGen = Engine.sGen;
		readonly Transform mTransform;

		public int layer;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			mTransform = new Transform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			if (inScene)
			{
				mInScene = true;
				Engine.sObjects.Add(this);
			}
		}

		internal override bool IsDead { get { return mDestroyed || mGen != Engine.sGen; } }

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActive; } }

		public bool activeInHierarchy
		{
			get { return mActive && (ReferenceEquals(mTransform.parent, null) || mTransform.parent.gameObject.activeInHierarchy); }
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		/// <summary>
		/// Unlike Unity, no OnEnable or OnDisable is sent: turning an object on only runs Awake on
		/// behaviours under it that have not had it yet, and turning it off stops the coroutines of
		/// every behaviour under it.
		/// </summary>
		public void SetActive(bool value)
		{
			if (mActive == value || IsDead) return;
			mActive = value;
			if (!mInScene) return;
			if (value) Engine.AwakeTree(this);
			else Engine.StopCoroutinesUnder(mTransform);
		}

		/// <summary>Works for components with a private constructor too.</summary>
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.mGameObject = this;
			mComponents.Add(c);
			if (c is MonoBehaviour mb) Engine.TryAwake(mb);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in mComponents)
				if (c is T t) return t;
			return default(T);
		}

		/// <summary>This object and its descendants, skipping inactive ones.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>();
			Collect(this, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.mComponents)
				if (c is T t) list.Add(t);
			foreach (Transform child in go.mTransform.mChildren) Collect(child.gameObject, list);
		}

		/// <summary>The first active scene object of that name, or null.</summary>
		public static GameObject Find(string name)
		{
			// Matches the whole name only; Unity also accepts a path with parent and child names
			// joined by a slash, which this stub only matches on an object named with that exact
			// text.
			foreach (GameObject go in Engine.sObjects)
				if (go.name == name && !go.IsDead && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}

	public class Component : Object
	{
		internal GameObject mGameObject;
		internal int mGen = Engine.sGen;

		internal override bool IsDead { get { return mDestroyed || mGen != Engine.sGen; } }

		public GameObject gameObject { get { return mGameObject; } }
		/// <summary>Throws, as in Unity, once the component is destroyed.</summary>
		public Transform transform
		{
			get
			{
				if (IsDead) throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
				return mGameObject.transform;
			}
		}
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }

		internal Component CloneFor(GameObject owner)
		{
			var c = (Component)MemberwiseClone();
			c.mId = NextId();
			c.mGen = Engine.sGen;
			c.mDestroyed = false;
			c.mGameObject = owner;
			if (c is MonoBehaviour mb) mb.mAwoken = mb.mStarted = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain flag in this stub: Unity sends OnEnable or OnDisable when it changes, but
		/// nothing is sent here, and a disabled behaviour only misses Start, Update and OnGUI while
		/// its coroutines go on.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken, mStarted;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public void StopAllCoroutines() { Engine.StopCoroutines(c => ReferenceEquals(c.mOwner, this)); }
	}

	/// <summary>Positions go through the parent chain (local position scaled by the parent's scale); rotation only stores angles.</summary>
	public sealed class Transform : Component, IEnumerable
	{
		Vector3 mLocalPosition, mLocalScale = Vector3.one, mLocalEuler;
		Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }
		public Vector3 localEulerAngles { get { return mLocalEuler; } set { mLocalEuler = value; } }

		public Vector3 lossyScale
		{
			get { return ReferenceEquals(mParent, null) ? mLocalScale : Vector3.Mul(mParent.lossyScale, mLocalScale); }
		}

		public Vector3 position
		{
			get { return ReferenceEquals(mParent, null) ? mLocalPosition : mParent.position + Vector3.Mul(mParent.lossyScale, mLocalPosition); }
			set { mLocalPosition = ReferenceEquals(mParent, null) ? value : Vector3.Div(value - mParent.position, mParent.lossyScale); }
		}

		public Vector3 eulerAngles
		{
			get { return ReferenceEquals(mParent, null) ? mLocalEuler : mParent.eulerAngles + mLocalEuler; }
			set { mLocalEuler = ReferenceEquals(mParent, null) ? value : value - mParent.eulerAngles; }
		}

		/// <summary>Setting it keeps the world position, scale and angles.</summary>
		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (ReferenceEquals(value, mParent)) return;
				Vector3 p = position, s = lossyScale, e = eulerAngles;
				Attach(value);
				position = p;
				mLocalScale = ReferenceEquals(value, null) ? s : Vector3.Div(s, value.lossyScale);
				eulerAngles = e;
				if (!ReferenceEquals(value, null) && value.gameObject.mInScene != gameObject.mInScene)
					Engine.SetInScene(gameObject, value.gameObject.mInScene);
			}
		}

		internal void Attach(Transform newParent)
		{
			if (!ReferenceEquals(mParent, null)) mParent.mChildren.Remove(this);
			mParent = newParent;
			if (!ReferenceEquals(newParent, null)) newParent.mChildren.Add(this);
		}

		internal bool IsSelfOrChildOf(Transform other)
		{
			for (Transform t = this; !ReferenceEquals(t, null); t = t.mParent)
				if (ReferenceEquals(t, other)) return true;
			return false;
		}

		public int childCount { get { return mChildren.Count; } }

		public Transform GetChild(int index) { return mChildren[index]; }

		/// <summary>
		/// Both overloads move along world axes and ignore Space; in Unity the one-argument form
		/// and Space.Self move along the object's own rotated axes.
		/// </summary>
		public void Translate(Vector3 translation) { position += translation; }

		public void Translate(Vector3 translation, Space relativeTo) { position += translation; }

		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }
	}

	public enum Space
	{
		World = 0,
		Self = 1
	}
}
