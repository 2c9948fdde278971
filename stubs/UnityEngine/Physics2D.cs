// Stand-in for Unity's 2D physics: gravity and impulses, axis-aligned boxes, enter messages, raycasts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1f;
		public float gravityScale = 1f;

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) {
			float scale = mode == ForceMode2D.Impulse ? 1f / mass : Time.deltaTime / mass;
			velocity = new Vector2(velocity.x + force.x * scale, velocity.y + force.y * scale);
		}
	}

	public class Collider2D : Component {
		public bool isTrigger;
		/// <summary>
		/// Climbs to the parent only while the parent has a collider of its own; Unity attaches a
		/// collider to a body on any ancestor.
		/// </summary>
		internal Rigidbody2D Body() {
			Rigidbody2D own = GetComponent<Rigidbody2D>();
			return own || !transform.parent ? own : transform.parent.GetComponent<Collider2D>()?.Body();
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		internal bool Contains(Vector2 p) {
			Vector3 c = transform.position;
			return System.Math.Abs(p.x - c.x) <= size.x / 2 && System.Math.Abs(p.y - c.y) <= size.y / 2;
		}
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {
		public static float gravity = -9.81f;
		static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		static List<BoxCollider2D> Boxes() { return Engine.Live().OfType<BoxCollider2D>().ToList(); }

		internal static void Step(float dt) {
			foreach (Rigidbody2D body in Engine.Live().OfType<Rigidbody2D>()) {
				body.velocity = new Vector2(body.velocity.x, body.velocity.y + gravity * body.gravityScale * dt);
				body.transform.position += new Vector3(body.velocity.x * dt, body.velocity.y * dt, 0);
			}
			List<BoxCollider2D> boxes = Boxes();
			var touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider2D a = boxes[i], b = boxes[j];
					Rigidbody2D bodyA = a.Body(), bodyB = b.Body();
					if ((!bodyA && !bodyB) || bodyA == bodyB) continue;
					Vector3 d = b.transform.position - a.transform.position;
					float px = (a.size.x + b.size.x) / 2 - System.Math.Abs(d.x);
					float py = (a.size.y + b.size.y) / 2 - System.Math.Abs(d.y);
					if (px < 0 || py < 0) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					// Only a body against a bodiless box is pushed out, and it loses all its
					// velocity; two bodies overlap freely and only get messages, where Unity's
					// solver separates them and keeps sliding speed.
					if (!trigger && (!bodyA || !bodyB)) {
						// A body meeting a collider with no body rests against it.
						Rigidbody2D body = bodyA ? bodyA : bodyB;
						float sign = (bodyA ? -1 : 1) * (px < py ? System.Math.Sign(d.x) : System.Math.Sign(d.y));
						body.transform.position += px < py ? new Vector3(sign * px, 0, 0) : new Vector3(0, sign * py, 0);
						body.velocity = new Vector2(0, 0);
					}
					touching.Add((a, b));
					if (contacts.Contains((a, b))) continue;
					if (trigger) {
						Message(a.gameObject, "OnTriggerEnter2D", b);
						Message(b.gameObject, "OnTriggerEnter2D", a);
					} else {
						Message(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
						Message(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
					}
				}
			}
			contacts = touching;
		}

		static void Message(GameObject target, string message, object arg) {
			foreach (Component c in target.components.ToArray()) {
				if (c && target.activeInHierarchy) Engine.Send(c, message, arg);
			}
		}

		/// <summary>The nearest box on the segment, leaving out boxes that contain the start.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) {
			var hit = new RaycastHit2D();
			float nearest = float.MaxValue;
			float length = (float)System.Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
			float[] o = { origin.x, origin.y }, dir = { direction.x / length, direction.y / length };
			foreach (BoxCollider2D box in Boxes()) {
				// Unity, whose queriesStartInColliders is on by default, does report such a box.
				if (box.Contains(origin)) continue;
				Vector3 c = box.transform.position;
				float[] center = { c.x, c.y }, half = { box.size.x / 2, box.size.y / 2 };
				float enter = 0, exit = distance;
				for (int axis = 0; axis < 2; axis++) {
					if (dir[axis] == 0) {
						if (System.Math.Abs(o[axis] - center[axis]) > half[axis]) exit = -1;
						continue;
					}
					float t1 = (center[axis] - half[axis] - o[axis]) / dir[axis];
					float t2 = (center[axis] + half[axis] - o[axis]) / dir[axis];
					enter = System.Math.Max(enter, System.Math.Min(t1, t2));
					exit = System.Math.Min(exit, System.Math.Max(t1, t2));
				}
				if (enter <= exit && enter < nearest) {
					nearest = enter;
					hit.collider = box;
				}
			}
			return hit;
		}
	}
}
