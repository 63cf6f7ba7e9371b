using UnityEngine;

public class CameraFollowTarget3D : MonoBehaviour {

	public Transform Target; //the target GameObject
	public Vector3 Offset = new Vector3(0, 2, -10); //offset from the target
	public float Damping = 5; //how fast the lerping will occur, a higher value will make the camera track the TargetPosition closely
	public float RotationDamping = 10; //just like damping

	void LateUpdate () {
		// TransformPoint makes the offset follow the target's rotation and scale.
		Vector3 aimPos = Target.TransformPoint( Offset ); //Offset can be relative to the target
		// MoveTowards moves at most Damping units per second, a fixed speed rather than an easing;
		// Damping 5 covers 5 units per second.
		transform.position = Vector3.MoveTowards(transform.position, aimPos, Time.deltaTime * Damping);
		
		var targetRotation = Quaternion.LookRotation (Target.position - transform.position, Target.up);
		// Using Target.up keeps the camera roll matched to the target.
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * RotationDamping);
	}
}
