// Stand-in for the Unity engine (UnityEngine): plain physics. Colliders give world-space boxes; a
// body that is not kinematic falls with gravity and rests on the first solid collider below whose
// area holds its centre; trigger and collision messages are sent as Unity sends them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 min, max;
		public Vector3 center => (min + max) / 2;
		public bool Overlaps(Bounds o) =>
			min.x < o.max.x && max.x > o.min.x && min.y < o.max.y && max.y > o.min.y && min.z < o.max.z && max.z > o.min.z;
		public bool HoldsXZ(Vector3 p) =>
			p.x >= min.x - 1e-3f && p.x <= max.x + 1e-3f && p.z >= min.z - 1e-3f && p.z <= max.z + 1e-3f;
		public static Bounds Of(IEnumerable<Vector3> points)
		{
			var b = new Bounds { min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = new Vector3(float.MinValue, float.MinValue, float.MinValue) };
			foreach (Vector3 p in points) b.Encapsulate(p);
			return b;
		}
		public void Encapsulate(Vector3 p)
		{
			min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
			max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
		}
	}

	public abstract class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public abstract Bounds bounds { get; }
		internal Rigidbody body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				var pts = new List<Vector3>();
				for (int i = 0; i < 8; i++)
					pts.Add(transform.TransformPoint(center + Vector3.Scale(size / 2, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
				return Bounds.Of(pts);
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale, c = transform.TransformPoint(center);
				float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds { min = c - Vector3.one * r, max = c + Vector3.one * r };
			}
		}
	}

	public class Collider2D : Component { }

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		/// <summary>
		/// Mass is never read in this stub, unlike Unity, where it decides how forces and
		/// collisions move the body.
		/// </summary>
		public float mass = 1;
		public Vector3 velocity;
		[NonSerialized] internal bool sleeping;
		public bool IsSleeping() => !isKinematic && sleeping;
		public void WakeUp() { sleeping = false; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		/// <summary>How far a resting body may step up or down onto the next support.</summary>
		const float step = 0.05f;
		static readonly HashSet<(Rigidbody, Collider)> touching = new HashSet<(Rigidbody, Collider)>();

		internal static void Reset() { touching.Clear(); }

		static List<Collider> Own(Rigidbody rb)
		{
			var list = new List<Collider>();
			var stack = new Stack<Transform>();
			stack.Push(rb.transform);
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				if (!t.gameObject.activeInHierarchy) continue;
				foreach (Component c in t.gameObject.components) if (c is Collider col && col.enabled && !col.destroyed) list.Add(col);
				foreach (Transform ch in t.children) if (ch.gameObject.GetComponent<Rigidbody>() == null) stack.Push(ch);
			}
			return list;
		}

		/// <summary>The world box around a body's colliders.</summary>
		static Bounds Box(List<Collider> own) => Bounds.Of(own.SelectMany(c => new[] { c.bounds.min, c.bounds.max }));

		internal static void Step()
		{
			var colliders = new List<Collider>();
			var bodies = new List<Rigidbody>();
			foreach (GameObject go in Engine.LiveObjects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (c.destroyed) continue;
					if (c is Collider col && col.enabled) colliders.Add(col);
					if (c is Rigidbody rb) bodies.Add(rb);
				}
			}
			foreach (Rigidbody rb in bodies)
			{
				List<Collider> own = Own(rb);
				List<Collider> solid = own.Where(c => !c.isTrigger).ToList();
				if (!rb.isKinematic && rb.useGravity && solid.Count > 0) Fall(rb, solid, colliders.Where(c => !c.isTrigger && !own.Contains(c)));
			}
			var now = new HashSet<(Rigidbody, Collider)>();
			foreach (Rigidbody rb in bodies)
			{
				if (rb.destroyed || !rb.gameObject.activeInHierarchy) continue;
				List<Collider> own = Own(rb);
				if (own.Count == 0) continue;
				Bounds box = Box(own);
				foreach (Collider t in colliders)
					if (t.isTrigger && !own.Contains(t) && !t.destroyed && t.bounds.Overlaps(box)) now.Add((rb, t));
			}
			// Only enter and exit are sent; Unity also sends OnTriggerStay on each physics step
			// while the pair keeps overlapping.
			foreach (var pair in now.Where(p => !touching.Contains(p)).ToList()) SendTrigger("OnTriggerEnter", pair.Item1, pair.Item2);
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
				if (!pair.Item1.destroyed && !pair.Item2.destroyed) SendTrigger("OnTriggerExit", pair.Item1, pair.Item2);
			touching.Clear();
			touching.UnionWith(now);
		}

		static void SendTrigger(string message, Rigidbody rb, Collider trigger)
		{
			Collider mine = Own(rb).FirstOrDefault() ?? trigger;
			SendAll(trigger.gameObject, message, mine);
			if (rb.gameObject != trigger.gameObject) SendAll(rb.gameObject, message, trigger);
		}

		static void SendAll(GameObject go, string message, object arg)
		{
			foreach (Component c in go.components.ToList())
				if (c is Behaviour b && b.isActiveAndEnabled) Engine.Send(b, message, arg);
		}

		static void Fall(Rigidbody rb, List<Collider> own, IEnumerable<Collider> others)
		{
			Bounds box = Box(own);
			Vector3 centre = box.center;
			float bottom = box.min.y;
			float dy = rb.sleeping ? 0 : (rb.velocity.y + gravity.y * Time.deltaTime) * Time.deltaTime;
			Collider support = null;
			float top = float.MinValue;
			foreach (Collider c in others)
			{
				Bounds b = c.bounds;
				if (b.HoldsXZ(centre) && b.max.y <= bottom + step && b.max.y >= bottom + dy - step && b.max.y > top) { support = c; top = b.max.y; }
			}
			if (support != null)
			{
				rb.transform.position += new Vector3(0, top - bottom, 0);
				rb.velocity = Vector3.zero;
				if (!rb.sleeping)
				{
					rb.sleeping = true;
					// A landing sends only OnCollisionEnter, once; Unity also sends
					// OnCollisionStay while touching and OnCollisionExit on parting.
					SendAll(rb.gameObject, "OnCollisionEnter", new Collision { collider = support });
					Rigidbody other = support.body;
					SendAll(support.gameObject, "OnCollisionEnter", new Collision { collider = own[0] });
					if (other != null && other.gameObject != support.gameObject) SendAll(other.gameObject, "OnCollisionEnter", new Collision { collider = own[0] });
				}
				return;
			}
			rb.sleeping = false;
			rb.velocity += gravity * Time.deltaTime;
			// Only the vertical part of velocity moves the body here, unlike Unity, which moves it
			// along all three axes.
			rb.transform.position += new Vector3(0, dy, 0);
		}
	}
}
