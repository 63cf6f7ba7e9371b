/*
 * Each physics step, checks the stomp hitbox for a StompHitbox contact; if one is found while the
 * player is not rising, it starts a 0.2 s cooldown, flags the controller, raises OnStomp, tells
 * the hit object to ActivateStomp and bounces the player upward.
 */
using UnityEngine;

public class PlayerStomp : MonoBehaviour {

#region Callbacks
	public delegate void onStompEvent();
	public event onStompEvent OnStomp;
#endregion

	DPEntity dpe;
	PlatformController pc;

	float cooldownTimer;
	bool canStomp = true;
	float cooldownTime = 0.2f; // impede que sprites grudem na cabeça do personagem e fique voando
	public float BouceSpeedY = 10;
    public float BounceJumpMultiplier = 1.5f;

    void Start () {
		dpe = transform.Find("stompHitbox").GetComponent<DPEntity>();
		pc = this.GetComponent<PlatformController>();	
	}
	
	void FixedUpdate () {
		
		cooldownTimer -= Time.deltaTime;
		
		if (cooldownTimer < 0) {
			canStomp = true;
			pc.onStomp = false;
		}
		
		DPEntity hit = dpe.Collide("StompHitbox", dpe.x, dpe.y);

		if (canStomp && hit != null) {

			// Only a falling or still player stomps, so touching the hitbox while moving upward
			// does nothing.
			if (pc.Velocity.y <= 0) {
				canStomp = false;
				cooldownTimer = cooldownTime;
				pc.onFall = false;
				pc.onStomp = true;
				pc.playerCameraTarget.ResetCamFreeTime();
				if(OnStomp != null)
					OnStomp();
				pc.setSoltou(false);

				hit.SendMessage("ActivateStomp");

                // Holding Jump multiplies the bounce, so with defaults 10 becomes 15; a
                // PlatformCoil's CoilSpeed replaces the default speed.
                float pulo_extra = cInput.GetKey("Jump") ? BounceJumpMultiplier : 1f;

                PlatformCoil coil = hit.GetComponent<PlatformCoil>();
				if(coil != null)
					pc.VelocityY = (coil.CoilSpeed * pulo_extra);
				else
					pc.VelocityY = (BouceSpeedY * pulo_extra);


			}

		}


	}


}
