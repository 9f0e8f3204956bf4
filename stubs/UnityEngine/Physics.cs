// Stand-in for the Unity engine: plain 2D physics, circles only, no gravity and no collision response.
namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float drag;
		// Mass 1: the force times the fixed step.
		public void AddForce (Vector2 force) { velocity += force * Host.DeltaTime; }
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		internal bool Holds (Vector2 point) { return ((Vector2)transform.position - point).magnitude <= radius; }
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public static class Physics2D {
		// Queries skip triggers, as with the project setting "Queries Hit Triggers" off.
		public static Collider2D OverlapPoint (Vector2 point) {
			foreach (CircleCollider2D c in Host.All<CircleCollider2D> ()) if (c.enabled && !c.isTrigger && c.Holds (point)) return c;
			return null;
		}
	}
}
