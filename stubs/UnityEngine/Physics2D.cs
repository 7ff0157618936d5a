// Stands in for the engine's 2D physics: bodies moved by their velocity, box and circle colliders, contact and trigger messages (no mass, friction, rotation or joints).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct LayerMask {
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		// Layers the project defines are numbered from 8 up in the order the code first names them.
		public static int NameToLayer(string layerName) {
			// A name that no layer has yet is given a new number here. Unity returns -1 for an
			// undefined layer name.
			int i = names.IndexOf(layerName);
			if (i >= 0 && layerName != "") return i;
			if (names.Count >= 32) return -1;
			names.Add(layerName);
			return names.Count - 1;
		}
	}

	public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

	public class Rigidbody2D : Component {
		public Vector2 velocity { get; set; }
		public RigidbodyType2D bodyType { get; set; }

		// Mass 1: a force changes the velocity by force * time step.
	}

	public class Collider2D : Behaviour {
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
		internal Vector2 center { get { return (Vector2)transform.position + Vector2Scale(offset, transform.lossyScale); } }
		internal static Vector2 Vector2Scale(Vector2 v, Vector3 s) { return new Vector2(v.x * s.x, v.y * s.y); }
		internal virtual Vector2 halfSize { get { return Vector2.zero; } }
		public Bounds bounds { get { return new Bounds(new Vector3(center.x, center.y, transform.position.z), (Vector3)(halfSize * 2f)); } }
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size { get; set; } = Vector2.one;
		internal override Vector2 halfSize { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) * 0.5f; } }
	}

	public class CircleCollider2D : Collider2D {
		public float radius { get; set; } = 0.5f;
		internal float worldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
		internal override Vector2 halfSize { get { return new Vector2(worldRadius, worldRadius); } }
	}

	public struct ContactPoint2D {
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
	}

	public class Collision2D {
		public Collider2D collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public ContactPoint2D[] contacts { get; internal set; }
	}

	public static class Physics2D {
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static readonly HashSet<int> ignored = new HashSet<int>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) {
			int key = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
			if (ignore) ignored.Add(key); else ignored.Remove(key);
		}

		static bool Ignored(int a, int b) { return ignored.Contains(Math.Min(a, b) * 32 + Math.Max(a, b)); }

		internal static void Clear() { touching.Clear(); }

		static Rigidbody2D Body(Component c) {
			for (Transform t = c.transform; t != null; t = t._parent) {
				foreach (Component k in t._gameObject.components) if (k is Rigidbody2D rb) return rb;
			}
			return null;
		}

		static bool Dynamic(Rigidbody2D rb) { return rb != null && rb.bodyType == RigidbodyType2D.Dynamic; }

		internal static void Step(float dt) {
			var colliders = new List<Collider2D>();
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					// Only velocity moves a body here, with no gravity. In Unity a Dynamic body
					// also falls under the default gravity.
					if (c is Rigidbody2D rb && rb.bodyType != RigidbodyType2D.Static) rb.transform.position += (Vector3)(rb.velocity * dt);
					if (c is Collider2D col && col.enabled) colliders.Add(col);
				}
			}
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					if (a.destroyed || b.destroyed || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
					Rigidbody2D ra = Body(a), rb = Body(b);
					if (ra == rb || Ignored(a.gameObject.layer, b.gameObject.layer)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (trigger ? ra == null && rb == null : !Dynamic(ra) && !Dynamic(rb)) continue;
					if (!Overlap(a, b, out Vector2 normal, out Vector2 point, out float depth)) continue;
					var key = (a, b);
					now.Add(key);
					// Only Enter messages are sent here. A pair stays in touching while it
					// overlaps and is dropped without a message when it separates, while Unity
					// also sends Stay and Exit messages for both collisions and triggers.
					if (touching.Contains(key)) continue;
					if (trigger) {
						Send(a, "OnTriggerEnter2D", b);
						Send(b, "OnTriggerEnter2D", a);
					} else {
						Collide(a, b, ra, rb, normal, point, depth);
					}
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		// The bodies are pushed out of the overlap and each one moving into the other bounces off the contact normal.
		static void Collide(Collider2D a, Collider2D b, Rigidbody2D ra, Rigidbody2D rb, Vector2 normal, Vector2 point, float depth) {
			Vector2 va = ra != null ? ra.velocity : Vector2.zero, vb = rb != null ? rb.velocity : Vector2.zero;
			bool da = Dynamic(ra), db = Dynamic(rb);
			float share = da && db ? 0.5f : 1f;
			if (da) {
				ra.transform.position += (Vector3)(normal * depth * share);
				// Reflecting the velocity gives a full, lossless bounce. In Unity a collider with
				// no physics material has zero bounciness, so the body would not rebound.
				if (Vector2.Dot(va, normal) < 0) ra.velocity = Vector2.Reflect(va, normal);
			}
			if (db) {
				rb.transform.position -= (Vector3)(normal * depth * share);
				if (Vector2.Dot(vb, normal) > 0) rb.velocity = Vector2.Reflect(vb, normal);
			}
			Vector2 pointOnA = point - normal * depth;
			Send(a, "OnCollisionEnter2D", new Collision2D { collider = b, contacts = new[] { new ContactPoint2D { point = point, normal = normal } } });
			Send(b, "OnCollisionEnter2D", new Collision2D { collider = a, contacts = new[] { new ContactPoint2D { point = pointOnA, normal = -normal } } });
		}

		// The engine sends collision messages to every script on the object, enabled or not.
		static void Send(Collider2D to, string message, object arg) {
			foreach (Component c in to.gameObject.components.ToArray()) {
				if (c is MonoBehaviour m && m.awoken && !m.destroyed) Lifecycle.Send(m, message, arg);
			}
		}

		// Normal from b toward a, point on b's edge, depth of the overlap.
		static bool Overlap(Collider2D a, Collider2D b, out Vector2 normal, out Vector2 point, out float depth) {
			normal = point = Vector2.zero;
			depth = 0f;
			Vector2 ca = a.center, cb = b.center;
			if (a is CircleCollider2D circleA && b is CircleCollider2D circleB) {
				Vector2 d = ca - cb;
				float r = circleA.worldRadius + circleB.worldRadius, m = d.magnitude;
				if (m >= r) return false;
				normal = m > 1e-6f ? d / m : Vector2.up;
				point = cb + normal * circleB.worldRadius;
				depth = r - m;
				return true;
			}
			if (a is CircleCollider2D circle) return CircleBox(ca, circle.worldRadius, cb, b.halfSize, out normal, out point, out depth);
			if (b is CircleCollider2D other) {
				if (!CircleBox(cb, other.worldRadius, ca, a.halfSize, out Vector2 n, out Vector2 p, out depth)) return false;
				normal = -n;
				point = cb + normal * other.worldRadius;
				return true;
			}
			Vector2 delta = ca - cb, h = a.halfSize + b.halfSize;
			float px = h.x - Math.Abs(delta.x), py = h.y - Math.Abs(delta.y);
			if (px <= 0 || py <= 0) return false;
			Vector2 hb = b.halfSize;
			if (px < py) {
				normal = new Vector2(Mathf.Sign(delta.x), 0);
				point = new Vector2(cb.x + normal.x * hb.x, Mathf.Clamp(ca.y, cb.y - hb.y, cb.y + hb.y));
				depth = px;
			} else {
				normal = new Vector2(0, Mathf.Sign(delta.y));
				point = new Vector2(Mathf.Clamp(ca.x, cb.x - hb.x, cb.x + hb.x), cb.y + normal.y * hb.y);
				depth = py;
			}
			return true;
		}

		// A circle against a box: normal from the box toward the circle, point on the box's edge.
		static bool CircleBox(Vector2 c, float r, Vector2 box, Vector2 half, out Vector2 normal, out Vector2 point, out float depth) {
			Vector2 d = c - box;
			Vector2 q = box + new Vector2(Mathf.Clamp(d.x, -half.x, half.x), Mathf.Clamp(d.y, -half.y, half.y));
			Vector2 e = c - q;
			float m = e.magnitude;
			normal = point = Vector2.zero;
			depth = 0f;
			if (m >= r) return false;
			if (m > 1e-6f) {
				normal = e / m;
				point = q;
				depth = r - m;
			} else {
				// The centre is inside the box: out through the nearest side.
				float px = half.x - Math.Abs(d.x), py = half.y - Math.Abs(d.y);
				normal = px < py ? new Vector2(Mathf.Sign(d.x), 0) : new Vector2(0, Mathf.Sign(d.y));
				point = px < py ? new Vector2(box.x + normal.x * half.x, c.y) : new Vector2(c.x, box.y + normal.y * half.y);
				depth = (px < py ? px : py) + r;
			}
			return true;
		}
	}
}
