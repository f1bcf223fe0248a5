// Stand-in for the Unity engine (not Unity's code): a plain 2D physics. Bodies fall by gravity and
// move by their velocity; a falling body with a solid box lands on top of a solid box that has no
// body; new overlaps that involve a trigger and a body send OnTriggerEnter2D to both sides.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1f;
		public float gravityScale = 1f;
		public bool isKinematic;

		public void AddForce(Vector2 force) { velocity = velocity + force * (Physics2D.Step / mass); }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body) return body;
				return null;
			}
		}

		internal virtual Bounds box { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		/// <summary>Follows the transform's world position and scale; a mirrored x scale mirrors the offset.</summary>
		internal override Bounds box
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 centre = transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0);
				return new Bounds(centre, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
			}
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }, { "Ground", 8 }
		};

		public static int NameToLayer(string name)
		{
			// An unknown name gets the next free number from 8 up and is remembered, unlike Unity,
			// which returns -1 for a layer that is not defined.
			if (!layers.TryGetValue(name, out int layer)) layers[name] = layer = Math.Max(8, layers.Values.Max() + 1);
			return layer;
		}
	}

	public static class Physics2D
	{
		public const float Step = 0.02f;
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static List<T> Live<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Host.SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t && !c.destroyed && !(c is Behaviour b && !b.enabled)) found.Add(t);
			return found;
		}

		internal static void Clear() { touching = new HashSet<(Collider2D, Collider2D)>(); }

		internal static void Simulate()
		{
			List<Collider2D> colliders = Live<Collider2D>();
			Dictionary<Collider2D, Rigidbody2D> bodyOf = colliders.ToDictionary(c => c, c => c.attachedRigidbody);
			List<Collider2D> ground = colliders.Where(c => !c.isTrigger && bodyOf[c] == null).ToList();
			foreach (Rigidbody2D body in Live<Rigidbody2D>())
			{
				if (!body.isKinematic) body.velocity = body.velocity + gravity * (body.gravityScale * Step);
				Collider2D own = body.GetComponent<Collider2D>();
				float oldBottom = own != null ? own.box.min.y : 0f;
				body.transform.position = body.transform.position + (Vector3)(body.velocity * Step);
				if (body.isKinematic || own == null || own.isTrigger || body.velocity.y > 0) continue;
				Bounds moved = own.box;
				float? top = null;
				foreach (Collider2D g in ground)
				{
					Bounds b = g.box;
					if (moved.max.x > b.min.x && moved.min.x < b.max.x && oldBottom >= b.max.y - 1e-4f && moved.min.y < b.max.y)
						top = Math.Max(top ?? float.MinValue, b.max.y);
				}
				if (top.HasValue)
				{
					body.transform.position = body.transform.position + new Vector3(0, top.Value - moved.min.y, 0);
					body.velocity = new Vector2(body.velocity.x, 0);
				}
			}

			var now = new HashSet<(Collider2D, Collider2D)>();
			var entered = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					Rigidbody2D ra = bodyOf[a], rb = bodyOf[b];
					if ((ra == null && rb == null) || (ra != null && ra == rb)) continue;
					if (!Overlap(a.box, b.box)) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b))) entered.Add((a, b));
				}
			touching = now;
			foreach (var (a, b) in entered)
			{
				// Only entering is reported; no OnTriggerStay2D or OnTriggerExit2D is sent, unlike
				// Unity.
				if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) a.gameObject.SendMessage("OnTriggerEnter2D", b);
				if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) b.gameObject.SendMessage("OnTriggerEnter2D", a);
			}
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
		}

		/// <summary>True when the segment crosses an active collider on a layer in the mask.</summary>
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			// The first matching collider in scene order is returned, not the one nearest start as
			// in Unity, and the result carries no point or distance.
			foreach (Collider2D c in Live<Collider2D>())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && Crosses(start, end, c.box))
					return new RaycastHit2D { collider = c };
			return new RaycastHit2D();
		}

		static bool Crosses(Vector2 p, Vector2 q, Bounds b)
		{
			float t0 = 0f, t1 = 1f;
			float[] from = { p.x, p.y }, delta = { q.x - p.x, q.y - p.y }, min = { b.min.x, b.min.y }, max = { b.max.x, b.max.y };
			for (int i = 0; i < 2; i++)
			{
				if (Math.Abs(delta[i]) < 1e-9f)
				{
					if (from[i] < min[i] || from[i] > max[i]) return false;
					continue;
				}
				float ta = (min[i] - from[i]) / delta[i], tb = (max[i] - from[i]) / delta[i];
				t0 = Math.Max(t0, Math.Min(ta, tb));
				t1 = Math.Min(t1, Math.Max(ta, tb));
			}
			return t0 <= t1;
		}
	}
}
