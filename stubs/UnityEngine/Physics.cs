// Plain stand-in for Unity's 3D physics as this 2D game uses it: rigidbody velocity, gravity and
// spin about z (angularVelocity) integrated in fixed steps, a hinge joint that holds its body within its
// length, box/sphere/capsule overlaps taken as world-space boxes, solid contacts pushed apart,
// OnTrigger/OnCollision Enter/Stay/Exit sent to both sides, and Physics.Raycast.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, which also has ForceMode.Force (0), this stub does not define it, and AddForce
	/// ignores any mode other than these three.
	/// </summary>
	public enum ForceMode { Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f;
		public bool useGravity = true, isKinematic;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
			}
		}

		internal bool Frozen(int axis) { return (constraints & (RigidbodyConstraints)(2 << axis)) != 0; }
	}

	/// <summary>Holds its connected body within the distance it had from the joint when connected,
	/// as a thread does (the body swings below, it does not fall away).</summary>
	public class HingeJoint : Component
	{
		[NonSerialized] Rigidbody body;
		[NonSerialized] float length;
		public Rigidbody connectedBody
		{
			get { return body; }
			set { if (value != body && value != null) length = (value.transform.position - transform.position).magnitude; body = value; }
		}
		/// <summary>
		/// Unity's HingeJoint pins both bodies at a shared anchor and lets them turn only about its
		/// axis; this stub only stops the body from going beyond the length, so it can come closer
		/// and turn freely.
		/// </summary>
		internal void Hold()
		{
			if (body == null || body.destroyed || !body.gameObject.activeInHierarchy) return;
			Vector3 d = body.transform.position - transform.position;
			float m = d.magnitude;
			if (m <= length || m == 0) return;
			Vector3 n = d / m;
			body.transform.position = transform.position + n * length;
			Vector3 v = body.velocity;
			float out_ = v.x * n.x + v.y * n.y + v.z * n.z;
			if (out_ > 0) body.velocity -= n * out_;
		}
	}

	public struct Bounds
	{
		public Vector3 min, max;
		public Vector3 center { get { return (min + max) * 0.5f; } }
		internal bool Overlaps(Bounds o)
		{
			return min.x < o.max.x && max.x > o.min.x && min.y < o.max.y && max.y > o.min.y && min.z < o.max.z && max.z > o.min.z;
		}
	}

	public class Collider : Component
	{
		bool isEnabled = true;
		public bool isTrigger;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public Vector3 center;
		public Rigidbody attachedRigidbody
		{
			get { for (var t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
		}
		/// <summary>Half extents in local space.</summary>
		internal virtual Vector3 Extents { get { return Vector3.one * 0.5f; } }
		/// <summary>World-space box around the collider.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 e = Extents, min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				for (int i = 0; i < 8; i++)
				{
					var p = transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
					min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
					max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
				}
				return new Bounds { min = min, max = max };
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Extents { get { return size * 0.5f; } }
	}
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2f;
		internal override Vector3 Extents
		{
			get { var e = Vector3.one * radius; e.y = Math.Max(radius, height * 0.5f); return e; }
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

		static List<Collider> Live()
		{
			var list = new List<Collider>();
			foreach (var go in Engine.SceneObjects())
				if (go.activeInHierarchy)
					foreach (var c in go.components)
						if (c is Collider && ((Collider)c).enabled && !c.destroyed) list.Add((Collider)c);
			return list;
		}

		internal static void Step(float dt)
		{
			var bodies = new List<Rigidbody>();
			foreach (var go in Engine.SceneObjects())
				if (go.activeInHierarchy)
					foreach (var c in go.components)
						if (c is Rigidbody && !c.destroyed) bodies.Add((Rigidbody)c);
			foreach (var rb in bodies)
			{
				if (rb.isKinematic) continue;
				if (rb.useGravity) rb.velocity += gravity * dt;
				for (int a = 0; a < 3; a++) if (rb.Frozen(a)) { var v = rb.velocity; v[a] = 0; rb.velocity = v; }
				rb.transform.position += rb.velocity * dt;
				// Only the spin about z is applied, with no angular drag, unlike Unity, which
				// turns the body about all three axes of angularVelocity.
				if (rb.angularVelocity.z != 0 && !rb.Frozen(5)) rb.transform.rotation = Quaternion.Euler(0, 0, rb.angularVelocity.z * Mathf.Rad2Deg * dt) * rb.transform.rotation;
			}
			foreach (var go in Engine.SceneObjects())
				if (go.activeInHierarchy) foreach (var j in go.GetComponents<HingeJoint>()) j.Hold();

			var cols = Live();
			var now = new Dictionary<(Collider, Collider), bool>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra == null && rb == null || ra == rb) continue;
					Bounds ba = a.bounds, bb = b.bounds;
					if (!ba.Overlaps(bb)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger)
					{
						bool da = ra != null && !ra.isKinematic, db = rb != null && !rb.isKinematic;
						if (!da && !db) continue;
						Separate(ba, bb, da ? ra : null, db ? rb : null);
					}
					now[(a, b)] = trigger;
				}

			foreach (var p in now)
			{
				string phase = contacts.ContainsKey(p.Key) ? "Stay" : "Enter";
				Send(p.Key.Item1, p.Key.Item2, p.Value, phase);
			}
			foreach (var p in contacts)
				if (!now.ContainsKey(p.Key) && Alive(p.Key.Item1) && Alive(p.Key.Item2))
					Send(p.Key.Item1, p.Key.Item2, p.Value, "Exit");
			contacts = now;
		}

		static bool Alive(Collider c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

		/// <summary>Pushes the moving bodies apart along the axis of least overlap (x or y) and stops
		/// their motion into each other.</summary>
		static void Separate(Bounds a, Bounds b, Rigidbody ra, Rigidbody rb)
		{
			float dx = Math.Min(a.max.x - b.min.x, b.max.x - a.min.x), dy = Math.Min(a.max.y - b.min.y, b.max.y - a.min.y);
			int axis = dx < dy ? 0 : 1;
			float depth = axis == 0 ? dx : dy;
			float sign = a.center[axis] < b.center[axis] ? -1 : 1; // direction that moves a away from b
			float share = ra != null && rb != null ? 0.5f : 1f;
			Push(ra, axis, sign * depth * share);
			Push(rb, axis, -sign * depth * share);
		}
		static void Push(Rigidbody r, int axis, float d)
		{
			if (r == null || r.Frozen(axis)) return;
			var p = r.transform.position; p[axis] += d; r.transform.position = p;
			var v = r.velocity;
			if (v[axis] * d < 0) { v[axis] = 0; r.velocity = v; }
		}

		static void Send(Collider a, Collider b, bool trigger, string phase)
		{
			if (trigger)
			{
				Deliver(a, "OnTrigger" + phase, b);
				Deliver(b, "OnTrigger" + phase, a);
				return;
			}
			Deliver(a, "OnCollision" + phase, new Collision { collider = b });
			Deliver(b, "OnCollision" + phase, new Collision { collider = a });
		}
		static void Deliver(Collider c, string message, object arg)
		{
			if (!Alive(c)) return;
			Engine.SendMessage(c.gameObject, message, arg, true);
			var r = c.attachedRigidbody;
			if (r != null && r.gameObject != c.gameObject)
				Engine.SendMessage(r.gameObject, message, arg, true);
		}

		/// <summary>The nearest collider along the ray within distance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			direction = direction.normalized;
			float best = distance;
			foreach (var c in Live())
			{
				var b = c.bounds;
				float tmin = 0, tmax = best;
				bool miss = false;
				for (int a = 0; a < 3 && !miss; a++)
				{
					if (Math.Abs(direction[a]) < 1e-6f) { miss = origin[a] < b.min[a] || origin[a] > b.max[a]; continue; }
					float t1 = (b.min[a] - origin[a]) / direction[a], t2 = (b.max[a] - origin[a]) / direction[a];
					tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
					miss = tmin > tmax;
				}
				if (miss || tmin > best || tmin == 0 && Inside(origin, b)) continue;
				best = tmin;
				// The normal is never set, so it stays zero, unlike Unity, which gives the surface
				// normal at the hit; the hit is also taken on the world box, not the collider's
				// real shape.
				hit = new RaycastHit { collider = c, distance = tmin, point = origin + direction * tmin };
			}
			return hit.collider != null;
		}
		static bool Inside(Vector3 p, Bounds b)
		{
			return p.x > b.min.x && p.x < b.max.x && p.y > b.min.y && p.y < b.max.y && p.z > b.min.z && p.z < b.max.z;
		}
	}
}
