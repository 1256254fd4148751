/*
 * Stand-in for Unity's 2D physics, plainly: boxes with no rotation, bodies of mass 1 with gravity,
 * landing on colliders that have no body, enter-contacts filtered by one layer matrix, and
 * Linecast against colliders.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class BoxCollider2D : Component {
		public Vector2 size;

		internal float Half (bool x) {
			return (x ? size.x : size.y) / 2;
		}

		internal bool Holds (Vector2 p) {
			Vector3 c = transform.position;
			return Math.Abs(p.x - c.x) <= Half(true) && Math.Abs(p.y - c.y) <= Half(false);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;

		public void AddForce (Vector2 force) {
			velocity += force * Physics2D.step;
		}
	}

	public class Collision2D {
		public GameObject gameObject { get; private set; }

		internal Collision2D (GameObject other) {
			gameObject = other;
		}
	}

	public static class LayerMask {
		public static int NameToLayer (string name) {
			// A fixed table: only Player (8) and Weapon (10) are known, unlike Unity, which reads
			// the project's layer names.
			return name == "Player" ? 8 : name == "Weapon" ? 10 : -1;
		}
	}

	public static class Physics2D {
		internal static bool[,] ignored = new bool[32, 32];
		static HashSet<Tuple<BoxCollider2D, BoxCollider2D>> contacts = new HashSet<Tuple<BoxCollider2D, BoxCollider2D>>();
		internal const float step = 0.02f, touch = 0.001f;

		public static void IgnoreLayerCollision (int layer1, int layer2, bool ignore = true) {
			ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
		}

		/// <summary>
		/// Gives only a bool; Unity's Linecast returns a RaycastHit2D, which code can test as a
		/// bool.
		/// </summary>
		public static bool Linecast (Vector2 start, Vector2 end, int layerMask) {
			return Colliders().Any(c => (layerMask & 1 << c.gameObject.layer) != 0 && Crosses(start, end, c));
		}

		internal static List<BoxCollider2D> Colliders () {
			return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BoxCollider2D>()).Where(c => c != null).ToList();
		}

		static bool Ignored (BoxCollider2D a, BoxCollider2D b) {
			return ignored[a.gameObject.layer, b.gameObject.layer];
		}

		// Moves each body one step; a falling body that comes down onto a collider without a body
		// stops on it. Then pairs that start to touch get OnCollisionEnter2D on both.
		internal static void Step () {
			// Only a fall onto a collider without a body is blocked: sideways moves and bodies
			// meeting bodies pass through, where Unity's solver pushes them apart.
			List<BoxCollider2D> colliders = Colliders();
			foreach (GameObject go in Engine.objects.Where(o => o.activeInHierarchy).ToList()) {
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body == null) {
					continue;
				}
				body.velocity.y -= 9.81f * body.gravityScale * step;
				Vector3 from = go.transform.position;
				Vector3 to = from + (Vector3)(body.velocity * step);
				BoxCollider2D own = go.GetComponent<BoxCollider2D>();
				if (own != null && body.velocity.y < 0) {
					foreach (BoxCollider2D floor in colliders) {
						if (floor.rigidbody2D == null && !Ignored(own, floor)) {
							Vector3 f = floor.transform.position;
							float top = f.y + floor.Half(false);
							if (Math.Abs(to.x - f.x) < own.Half(true) + floor.Half(true) && from.y - own.Half(false) >= top - touch && to.y - own.Half(false) < top) {
								to.y = top + own.Half(false);
								body.velocity.y = 0;
							}
						}
					}
				}
				go.transform.position = to;
			}
			HashSet<Tuple<BoxCollider2D, BoxCollider2D>> now = new HashSet<Tuple<BoxCollider2D, BoxCollider2D>>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					BoxCollider2D a = colliders[i], b = colliders[j];
					if ((a.rigidbody2D != null || b.rigidbody2D != null) && !Ignored(a, b) && Touching(a, b)) {
						now.Add(Tuple.Create(a, b));
					}
				}
			}
			List<Tuple<BoxCollider2D, BoxCollider2D>> started = now.Where(p => !contacts.Contains(p)).ToList();
			contacts = now;
			foreach (Tuple<BoxCollider2D, BoxCollider2D> p in started) {
				Engine.Send(p.Item1.gameObject, "OnCollisionEnter2D", new Collision2D(p.Item2.gameObject));
				Engine.Send(p.Item2.gameObject, "OnCollisionEnter2D", new Collision2D(p.Item1.gameObject));
			}
		}

		static bool Touching (BoxCollider2D a, BoxCollider2D b) {
			Vector3 p = a.transform.position, q = b.transform.position;
			return Math.Abs(p.x - q.x) <= a.Half(true) + b.Half(true) + touch && Math.Abs(p.y - q.y) <= a.Half(false) + b.Half(false) + touch;
		}

		// Does the segment cross the box (slab test)?
		static bool Crosses (Vector2 a, Vector2 b, BoxCollider2D box) {
			Vector3 c = box.transform.position;
			float t0 = 0, t1 = 1;
			return Slab(a.x, b.x - a.x, c.x - box.Half(true), c.x + box.Half(true), ref t0, ref t1)
				&& Slab(a.y, b.y - a.y, c.y - box.Half(false), c.y + box.Half(false), ref t0, ref t1);
		}

		static bool Slab (float from, float d, float min, float max, ref float t0, ref float t1) {
			if (Math.Abs(d) < 1e-6f) {
				return from >= min && from <= max;
			}
			float u = (min - from) / d, v = (max - from) / d;
			t0 = Math.Max(t0, Math.Min(u, v));
			t1 = Math.Min(t1, Math.Max(u, v));
			return t0 <= t1;
		}
	}
}
