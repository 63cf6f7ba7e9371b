using UnityEngine;

public class RopeGravity : MonoBehaviour {

	Rigidbody2D body;

	public float Scale = 10f;


	void Start () {
		body = this.GetComponent<Rigidbody2D>();
	}


	void FixedUpdate () {

		// Adds a downward force every physics step on top of the body's normal gravity.
		body.AddForce( Vector2.down * Scale );

	}


}
