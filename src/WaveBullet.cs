/*
 * Moves a bullet horizontally each physics step by speed times direction through DPEntity,
 * checking against enemyhitbox, and recycles it after the TTL seconds that Shoot schedules.
 */
using UnityEngine;

public class WaveBullet : MonoBehaviour {
	string[] types = new string[] {"enemyhitbox"};
	
	public float speed;
	public int direction;
	public float TTL = 1.0f;
	
	public 	Transform		spTransform;
	
	DPEntity dpe;
	
	
	public void Shoot(int dir, float spd, float ttl) {
		speed = spd;
		
		direction = dir;
		TTL = ttl;
		
		Invoke( "morre", TTL );
		
		// A negative direction mirrors the sprite by flipping its x scale.
		if (direction < 0) {
			spTransform.localScale = new Vector3( -1f, 1, 1);
		} else {
			spTransform.localScale = new Vector3( 1f, 1, 1);
		}
		
	}
	
	void morre() {
		
				this.gameObject.Recycle();
		
	}
	
	void Start () {
		dpe = this.GetComponent<DPEntity>();
		
		spTransform = this.transform.Find("sprite");
	}
	
	
	
	void FixedUpdate () {
		
		dpe.MoveBy( speed * direction * Time.deltaTime, 0f, types, true );
		
		
		
	}
}
