// Stand-in for Unity's 2D physics, plain and with axis-aligned boxes: bodies fall and are pushed out of
// solid colliders, and overlapping colliders send the trigger and collision messages the scripts listen for.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1;

		/// <summary>
		/// Does nothing: bodies here never sleep, so there is nothing to wake.
		/// </summary>
		public void WakeUp () { }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		// The body a collider belongs to: a Rigidbody2D on its own object or the nearest parent.
		internal Rigidbody2D Body ()
		{
			for (Transform p = transform; p != null; p = p.parent) {
				Rigidbody2D rb = p.gameObject.GetComponent<Rigidbody2D> ();
				if (rb != null) return rb;
			}
			return null;
		}

		internal virtual void Bounds (out Vector2 min, out Vector2 max) { min = max = transform.position; }
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 offset;

		internal override void Bounds (out Vector2 min, out Vector2 max)
		{
			Vector2 c = transform.TransformPoint (offset);
			Vector3 s = transform.lossyScale;
			Vector2 half = new Vector2 (Math.Abs (size.x * s.x) / 2, Math.Abs (size.y * s.y) / 2);
			min = c - half;
			max = c + half;
		}
	}

	public sealed class Collision2D
	{
		internal Collider2D collider;
		internal Rigidbody2D rigidbody;

		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
	}

	public static class Physics2D
	{
		const float contact = 0.01f;
		public static Vector2 gravity = new Vector2 (0, -9.81f);
		static Dictionary<(Collider2D, Collider2D), bool> touching = new Dictionary<(Collider2D, Collider2D), bool> ();
		// Each collider's body, found once a step.
		static Dictionary<Collider2D, Rigidbody2D> bodies = new Dictionary<Collider2D, Rigidbody2D> ();

		static List<Collider2D> Colliders ()
		{
			List<Collider2D> list = new List<Collider2D> ();
			foreach (GameObject go in Engine.Scene ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider2D col && col.enabled) list.Add (col);
			return list;
		}

		static bool Overlap (Vector2 amin, Vector2 amax, Vector2 bmin, Vector2 bmax, float margin)
		{
			return amax.x + margin > bmin.x && bmax.x + margin > amin.x && amax.y + margin > bmin.y && bmax.y + margin > amin.y;
		}

		static bool Overlap (Collider2D a, Collider2D b, float margin)
		{
			a.Bounds (out Vector2 amin, out Vector2 amax);
			b.Bounds (out Vector2 bmin, out Vector2 bmax);
			return Overlap (amin, amax, bmin, bmax, margin);
		}

		public static Collider2D OverlapPoint (Vector2 point)
		{
			Collider2D best = null;
			foreach (Collider2D c in Colliders ()) {
				c.Bounds (out Vector2 min, out Vector2 max);
				if (point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y)
					if (best == null || c.transform.position.z < best.transform.position.z) best = c;
			}
			return best;
		}

		internal static void Clear () { touching.Clear (); }

		internal static void Step (float dt)
		{
			List<Collider2D> cols = Colliders ();
			bodies = new Dictionary<Collider2D, Rigidbody2D> ();
			foreach (Collider2D c in cols) bodies[c] = c.Body ();
			foreach (GameObject go in Engine.Scene ()) {
				Rigidbody2D rb = go.GetComponent<Rigidbody2D> ();
				// Kinematic bodies are skipped entirely, so their velocity never moves them,
				// unlike Unity, where a kinematic Rigidbody2D still moves by its velocity but
				// ignores gravity and contacts.
				if (rb != null && !rb.isKinematic && go.activeInHierarchy) Integrate (rb, cols, dt);
			}
			Contacts (cols);
		}

		// Moves a body by its velocity and gravity, then pushes it out of the solid colliders it entered
		// along the shallower axis and stops its velocity on that axis.
		static void Integrate (Rigidbody2D rb, List<Collider2D> cols, float dt)
		{
			// Unlike Unity's solver there is no mass, friction, bounce or rotation here: a contact
			// only pushes the body out and zeroes its speed toward the other collider.
			rb.velocity += gravity * rb.gravityScale * dt;
			rb.transform.position += (Vector3)(rb.velocity * dt);
			List<Collider2D> own = cols.FindAll (c => !c.isTrigger && bodies[c] == rb);
			for (int pass = 0; pass < 4; pass++) {
				bool pushed = false;
				foreach (Collider2D mine in own) {
					foreach (Collider2D other in cols) {
						if (other.isTrigger || bodies[other] == rb) continue;
						mine.Bounds (out Vector2 amin, out Vector2 amax);
						other.Bounds (out Vector2 bmin, out Vector2 bmax);
						if (!Overlap (amin, amax, bmin, bmax, -1e-4f)) continue;
						float left = amax.x - bmin.x, right = bmax.x - amin.x, down = amax.y - bmin.y, up = bmax.y - amin.y;
						float px = Math.Min (left, right), py = Math.Min (down, up);
						Vector2 v = rb.velocity;
						if (px < py) {
							rb.transform.position += new Vector3 (left < right ? -left : right, 0, 0);
							if (left < right ? v.x > 0 : v.x < 0) v.x = 0;
						} else {
							rb.transform.position += new Vector3 (0, down < up ? -down : up, 0);
							if (down < up ? v.y > 0 : v.y < 0) v.y = 0;
						}
						rb.velocity = v;
						pushed = true;
					}
				}
				if (!pushed) break;
			}
		}

		static void Contacts (List<Collider2D> cols)
		{
			Dictionary<(Collider2D, Collider2D), bool> now = new Dictionary<(Collider2D, Collider2D), bool> ();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++) {
					Collider2D a = cols[i], b = cols[j];
					Rigidbody2D ra = bodies[a], rb = bodies[b];
					if (ra == null && rb == null || ra == rb) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && !(ra != null && !ra.isKinematic || rb != null && !rb.isKinematic)) continue;
					if (Overlap (a, b, contact)) now[(a, b)] = trigger;
				}
			foreach (KeyValuePair<(Collider2D, Collider2D), bool> p in now) {
				bool known = touching.TryGetValue (p.Key, out bool was) && was == p.Value;
				if (!known) Send (p.Key, p.Value, "Enter");
				Send (p.Key, p.Value, "Stay");
			}
			foreach (KeyValuePair<(Collider2D, Collider2D), bool> p in touching)
				if ((!now.TryGetValue (p.Key, out bool t) || t != p.Value) && !p.Key.Item1.destroyed && !p.Key.Item2.destroyed)
					Send (p.Key, p.Value, "Exit");
			touching = now;
		}

		// A collider that left the step (disabled or deactivated) still has its body for its Exit.
		static Rigidbody2D BodyOf (Collider2D c) { return bodies.TryGetValue (c, out Rigidbody2D rb) ? rb : c.Body (); }

		static void Send ((Collider2D, Collider2D) pair, bool trigger, string phase)
		{
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
			Deliver (pair.Item1, pair.Item2, trigger, message);
			Deliver (pair.Item2, pair.Item1, trigger, message);
		}

		static void Deliver (Collider2D self, Collider2D other, bool trigger, string message)
		{
			object arg = trigger ? other : (object)new Collision2D { collider = other, rigidbody = BodyOf (other) };
			self.gameObject.SendMessage (message, arg);
			Rigidbody2D rb = BodyOf (self);
			if (rb != null && rb.gameObject != self.gameObject) rb.gameObject.SendMessage (message, arg);
		}
	}
}
