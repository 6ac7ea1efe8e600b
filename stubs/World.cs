// Stand-in for Unity's camera, sprites, renderers, 2D colliders and physics queries, and touch
// input. Sizes only: nothing is drawn and nothing moves by physics.
using System.Linq;

namespace UnityEngine {
	public static class Screen {
		public static int width => 1080;
		public static int height => 1920;
	}

	/// <summary>Orthographic only; pixels have their origin at the bottom left.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public float aspect => (float)Screen.width / Screen.height;
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault();

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
				((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
		}
	}

	/// <summary>A placeholder PNG is its pixels / 100 units in size.</summary>
	public class Sprite : Object {
		public Bounds bounds;
		public Sprite(string name, Vector2 size) {
			this.name = name;
			bounds = new Bounds(Vector3.zero, size);
		}
	}

	public class Material : Object {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public int sortingOrder;
		public Material material = new Material();
		/// <summary>Centred on the object, its size scaled by the object's world scale.</summary>
		public Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
		internal virtual Vector3 size => Vector3.zero;
		internal override void Cloned() => material = new Material { color = material.color };
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		internal override Vector3 size => sprite is null ? Vector3.zero : sprite.bounds.size;
	}

	public abstract class Collider2D : Behaviour {
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = Vector2.one;
		public override Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
	}

	/// <summary>Taken as the square around the circle.</summary>
	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		public override Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				float d = 2 * radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.y));
				return new Bounds(transform.position, new Vector3(d, d, 0));
			}
		}
	}

	public class Collision2D { }

	public struct RaycastHit2D {
		public Collider2D collider;
		public Transform transform => collider?.transform;
	}

	public static class Physics2D {
		/// <summary>
		/// Only at a point: the collider under the origin, the topmost by its renderer's sorting order.
		/// One destroyed in this frame is still hit until the frame ends.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			Collider2D top = Engine.Live<Collider2D>().Where(c => c.bounds.Contains(origin))
				.OrderByDescending(c => c.GetComponent<Renderer>()?.sortingOrder ?? int.MinValue).FirstOrDefault();
			return new RaycastHit2D { collider = top };
		}
	}

	public enum TouchPhase { Began }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>One touch at most: the host's, during the frame after it was queued.</summary>
	public static class Input {
		internal static Vector2? queued, current;
		public static int touchCount => current.HasValue ? 1 : 0;
		public static Touch GetTouch(int index) => new Touch { phase = TouchPhase.Began, position = current.Value };
	}
}
