using UnityEngine;

/// <summary>
/// The physics-world player (CameraPlayerTargetPhysics follows it): cInput Horizontal sets the
/// body's horizontal speed, a Jump press on the ground its upward speed.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class PlatformControllerPhysics : MonoBehaviour {
	float Speed = 5;
	float JumpSpeed = 8;
	public int FACING_DIR = 1;
	public bool OnGround;

	Rigidbody2D body;
	bool pulo;

	void Start () {
		body = GetComponent<Rigidbody2D>();
	}

	void Update () {
		if (cInput.GetKeyDown("Jump"))
			pulo = true;
	}

	void FixedUpdate () {
		float h = cInput.GetAxis("Horizontal");
		if (h != 0)
			FACING_DIR = h > 0 ? 1 : -1;

		// Not moving vertically counts as standing.
		OnGround = Mathf.Abs(body.velocity.y) < 0.01f;
		Vector2 vel = new Vector2(h * Speed, body.velocity.y);
		if (pulo && OnGround)
			vel.y = JumpSpeed;
		pulo = false;
		body.velocity = vel;
	}
}
