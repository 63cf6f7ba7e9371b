using UnityEngine;

/// <summary>
/// A spring: a stomp on it bounces the player at CoilSpeed (PlayerStomp reads it).
/// </summary>
public class PlatformCoil : MonoBehaviour {
	public float CoilSpeed = 15;

	public void ActivateStomp () {
		Animator anim = GetComponent<Animator>();
		if (anim != null)
			anim.SetTrigger("stomp");
	}
}
