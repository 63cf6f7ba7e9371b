// Stand-in for Unity's Rigidbody2D and Physics2D.gravity: each fixed step integrates forces and gravity into velocity and moves the transform (no contacts).
namespace UnityEngine {
	public class Physics2D {
		public static Vector2 gravity = new Vector2(0f, -9.81f);
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1f, gravityScale = 1f;
		Vector2 force;

		public void AddForce(Vector2 f) => force += f;

		internal override void EngineFixedStep() {
			float dt = Time.fixedDeltaTime;
			velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
			force = Vector2.zero;
			transform.position += (Vector3)(velocity * dt);
		}
	}
}
