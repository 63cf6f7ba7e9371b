/*
 * Sways an object around its Z axis, giving each instance a random phase and a random extra height
 * so trees neither move nor look alike.
 */
using UnityEngine;

public class RotateTree : MonoBehaviour {
	public float angle 		= 15;
	public float speed 		= 2;
	public float yScale 	= 0.1f;
	private float phase 	= 0;
	private float timer 	= 0;
	private float t 		= 0;

	public Vector2 StartScale = new Vector2(1, 1);
	
	void Start() {
		phase 	= (Random.value);
		t 	= phase;

		transform.localScale = new Vector3 (StartScale.x, StartScale.y + (Random.value * yScale), 1);
	}

	void Update () {
		t 		+= speed * Time.deltaTime;
		// With speed 2, t grows by 2 each second, so the tree turns from angle to -angle in half a
		// second and back in the next half.
		timer 	= Mathf.PingPong(t, 1);

		transform.localRotation 	= Quaternion.Euler (0,0, Mathf.Lerp (angle, -angle, timer));
	}
}
