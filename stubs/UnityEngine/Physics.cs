// Stand-in for the Unity engine's physics: Physics, Rigidbody, Collider, BoxCollider, Collision, Ray, RaycastHit (only what the game's scripts call).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotation = 112
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public float mass = 1f;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// Velocity changes at once, and Force and Acceleration are scaled by the frame's
			// Time.deltaTime, whereas Unity gathers forces and applies them over the fixed time
			// step at the next physics update; for example, mass 2 and an Impulse of (10, 0, 0)
			// add (5, 0, 0) here immediately.
			switch (mode)
			{
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
				case ForceMode.Acceleration: velocity += force * Time.deltaTime; break;
				default: velocity += force / mass * Time.deltaTime; break;
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }

		internal Box Bounds()
		{
			Transform t = transform;
			Vector3 s = t.lossyScale;
			Vector3 c = t.position + Vector3.Mul(center, s);
			Vector3 h = Vector3.Mul(size, s) / 2f;
			h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
			return new Box { min = c - h, max = c + h };
		}
	}

	internal struct Box
	{
		public Vector3 min, max;
	}

	/// <summary>Describes the other object of a contact.</summary>
	public class Collision
	{
		internal Collision(Collider other) { collider = other; }

		public Collider collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		/// <summary>
		/// The direction is kept as given, so Raycast distance counts multiples of its length,
		/// whereas Unity's Ray normalizes the direction.
		/// </summary>
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	/// <summary>
	/// Axis-aligned boxes only. Each frame every non-kinematic body gets gravity, loses its frozen axes' velocity,
	/// then moves along y, x and z, stopping where a solid collider blocks it. Colliders interact only where their
	/// z ranges overlap (touching counts).
	/// </summary>
	public static class Physics
	{
		const float Tol = 0.001f, ContactOffset = 0.5f;
		static readonly bool[,] sIgnore = new bool[32, 32];
		static HashSet<long> sContacts = new HashSet<long>(), sTriggers = new HashSet<long>();

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			sIgnore[layer1, layer2] = sIgnore[layer2, layer1] = ignore;
		}

		/// <summary>The nearest enabled collider of an active scene object the ray enters (triggers too); ties go to the smaller box.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			float best = float.MaxValue, bestArea = float.MaxValue;
			BoxCollider found = null;
			// Every layer is tested, including Unity's Ignore Raycast layer, which Unity's default
			// raycast skips.
			foreach (BoxCollider c in Colliders())
			{
				Box b = c.Bounds();
				float t;
				if (!Enters(ray, b, out t)) continue;
				float area = (b.max.x - b.min.x) * (b.max.y - b.min.y);
				if (t < best - Tol || (t <= best + Tol && area < bestArea))
				{
					best = t;
					bestArea = area;
					found = c;
				}
			}
			if (found == null) return false;
			hitInfo = new RaycastHit { collider = found, point = ray.origin + ray.direction * best, distance = best };
			return true;
		}

		static bool Enters(Ray ray, Box b, out float near)
		{
			near = 0f;
			float far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs(d) < 1e-9f)
				{
					if (o < b.min[i] || o > b.max[i]) return false;
					continue;
				}
				float t1 = (b.min[i] - o) / d, t2 = (b.max[i] - o) / d;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				// Because near starts at 0, a box that contains the origin is a hit at distance 0,
				// whereas Unity does not report colliders the ray starts inside.
				near = Math.Max(near, t1);
				far = Math.Min(far, t2);
				if (near > far) return false;
			}
			return true;
		}

		internal static void Reset()
		{
			Array.Clear(sIgnore, 0, sIgnore.Length);
			sContacts.Clear();
			sTriggers.Clear();
			gravity = new Vector3(0f, -9.81f, 0f);
		}

		static List<BoxCollider> Colliders()
		{
			var list = new List<BoxCollider>();
			foreach (GameObject go in Engine.sObjects)
				if (go.activeInHierarchy)
					foreach (Component c in go.mComponents)
						if (c is BoxCollider b && b.enabled) list.Add(b);
			return list;
		}

		static bool Related(Collider a, Collider b)
		{
			return a.transform.IsSelfOrChildOf(b.transform) || b.transform.IsSelfOrChildOf(a.transform);
		}

		static bool Ignored(Collider a, Collider b)
		{
			int la = a.gameObject.layer, lb = b.gameObject.layer;
			return la >= 0 && la < 32 && lb >= 0 && lb < 32 && sIgnore[la, lb];
		}

		static bool Strict(Box a, Box b, int axis) { return a.min[axis] < b.max[axis] - Tol && b.min[axis] < a.max[axis] - Tol; }

		static bool Touching(Box a, Box b, int axis) { return a.min[axis] <= b.max[axis] + Tol && b.min[axis] <= a.max[axis] + Tol; }

		static float Gap(Box a, Box b, int axis) { return Math.Max(a.min[axis] - b.max[axis], b.min[axis] - a.max[axis]); }

		static bool HasBody(Collider c)
		{
			for (Transform t = c.transform; !ReferenceEquals(t, null); t = t.parent)
				if (t.GetComponent<Rigidbody>() != null) return true;
			return false;
		}

		static long Key(Collider a, Collider b)
		{
			return ((long)Math.Min(a.mId, b.mId) << 32) | (uint)Math.Max(a.mId, b.mId);
		}

		internal static void Step(float dt)
		{
			List<BoxCollider> cols = Colliders();
			int n = cols.Count;
			var boxes = new Box[n];
			for (int i = 0; i < n; i++) boxes[i] = cols[i].Bounds();
			foreach (GameObject go in Engine.sObjects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				var body = go.GetComponent<Rigidbody>();
				if (body == null || body.isKinematic) continue;
				Move(body, cols, boxes, dt);
			}

			var bodies = new bool[n];
			for (int i = 0; i < n; i++)
			{
				boxes[i] = cols[i].Bounds();
				bodies[i] = HasBody(cols[i]);
			}
			var contacts = new HashSet<long>();
			var triggers = new HashSet<long>();
			var newContacts = new List<(Collider, Collider)>();
			var newTriggers = new List<(Collider, Collider)>();
			for (int i = 0; i < n; i++)
			{
				for (int j = i + 1; j < n; j++)
				{
					BoxCollider a = cols[i], b = cols[j];
					Box A = boxes[i], B = boxes[j];
					if (!Touching(A, B, 2) || Related(a, b) || Ignored(a, b)) continue;
					long key = Key(a, b);
					if (a.isTrigger || b.isTrigger)
					{
						// Trigger pairs report even when neither side has a Rigidbody, which Unity
						// requires for trigger messages.
						if (!Strict(A, B, 0) || !Strict(A, B, 1)) continue;
						triggers.Add(key);
						if (!sTriggers.Contains(key)) newTriggers.Add((a, b));
					}
					else if (bodies[i] || bodies[j])
					{
						float gx = Gap(A, B, 0), gy = Gap(A, B, 1);
						if (!((gy <= ContactOffset && gx < -Tol) || (gx <= ContactOffset && gy < -Tol))) continue;
						contacts.Add(key);
						if (!sContacts.Contains(key)) newContacts.Add((a, b));
					}
				}
			}
			sContacts = contacts;
			sTriggers = triggers;
			foreach (var (a, b) in newContacts)
			{
				Engine.SendToObject(a.gameObject, "OnCollisionEnter", new Collision(b));
				Engine.SendToObject(b.gameObject, "OnCollisionEnter", new Collision(a));
			}
			foreach (var (a, b) in newTriggers)
			{
				Engine.SendToObject(a.gameObject, "OnTriggerEnter", b);
				Engine.SendToObject(b.gameObject, "OnTriggerEnter", a);
			}
		}

		/// <summary>Boxes are those at the start of the step, updated for this body's own colliders as it moves.</summary>
		static void Move(Rigidbody body, List<BoxCollider> cols, Box[] boxes, float dt)
		{
			Vector3 v = body.velocity;
			if (body.useGravity) v += gravity * dt;
			if ((body.constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
			if ((body.constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
			if ((body.constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
			GameObject go = body.gameObject;
			var own = new List<int>();
			for (int i = 0; i < cols.Count; i++)
				if (ReferenceEquals(cols[i].gameObject, go)) own.Add(i);
			foreach (int axis in new[] { 1, 0, 2 })
			{
				float d = v[axis] * dt;
				if (d == 0f) continue;
				float allowed = d;
				foreach (int i in own)
				{
					if (cols[i].isTrigger) continue;
					Box A = boxes[i];
					for (int j = 0; j < cols.Count; j++)
					{
						BoxCollider other = cols[j];
						Box B = boxes[j];
						if (other.isTrigger || ReferenceEquals(other.gameObject, go)) continue;
						if (Strict(A, B, 0) && Strict(A, B, 1) && Touching(A, B, 2)) continue;
						if (!(axis == 0 || Strict(A, B, 0)) || !(axis == 1 || Strict(A, B, 1)) || !(axis == 2 || Touching(A, B, 2))) continue;
						float gap = d < 0f ? A.min[axis] - B.max[axis] : B.min[axis] - A.max[axis];
						if (gap < -Tol || gap >= Math.Abs(d) || Related(cols[i], other) || Ignored(cols[i], other)) continue;
						allowed = d < 0f ? Math.Max(allowed, -Math.Max(gap, 0f)) : Math.Min(allowed, Math.Max(gap, 0f));
					}
				}
				if (allowed != d) v[axis] = 0f;
				Vector3 p = body.transform.position;
				p[axis] += allowed;
				body.transform.position = p;
				foreach (int i in own) boxes[i] = cols[i].Bounds();
			}
			body.velocity = v;
		}
	}
}
