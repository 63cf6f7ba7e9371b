/*
 * Drives the player's Animator and on-screen effects from PlatformController, PlayerShoot,
 * CheckPointPlayer and PlayerLife events. One-shot clips set the death, hit or atirou flag, which
 * stops LateUpdate from overwriting them with the locomotion clip it picks every frame. Jumps and
 * landings run stretch and squash coroutines on the sprite's scale, and coroutines scale the
 * EatMsg and NhocMsg popups. Coroutines start by name so StopCoroutine can cancel or restart them.
 */
using UnityEngine;
using System.Collections;

public class PlayerManagement : MonoBehaviour {
	[Header("Configurar o PlayerCameraTarget de PlatformController\ne o Cursor de PlayerPaint")]
	public int a;

	PlatformController pc;
	CheckPointPlayer cpp;
	PlayerLife pl;
	PlayerStomp ps;
	PlayerPaint pp;
	PlayerAttack pa;
	PlayerAttackLogic pla;
	Transform animTranf;

	Animator anim;

	PlayerShoot pshoot;
	SpriteRenderer spEat;
	SpriteRenderer spNhoc;
	/// <summary>
	/// Counts pending requests for the eat message: it shows on the first request, hides only when
	/// the count returns to zero, and never goes below zero.
	/// </summary>
	int numEatMsgs;

	bool atirou;
	bool hit;
	bool death;

	float lastVelX;

	void Start () {



		anim = transform.Find("sprite/PlayerSprite").GetComponent<Animator>();
		spEat = transform.Find("EatMsg").GetComponent<SpriteRenderer> ();
		spNhoc = transform.Find("NhocMsg").GetComponent<SpriteRenderer> ();
		animTranf = anim.gameObject.GetComponent<Transform> ();

		pc = GetComponent<PlatformController> ();
		cpp = GetComponent<CheckPointPlayer> ();
		pl = GetComponent<PlayerLife> ();
		pshoot = GetComponent<PlayerShoot>();

		pshoot.OnShoot += Pshoot_OnShoot;
		pshoot.OnShootEnd += Pshoot_OnShootEnd;


		pc.OnSliding += HandleOnSliding;
		pc.OnAirJumpAction += HandleOnAirJumpAction;
		pc.OnEnterLadder += HandleOnEnterLadder;
		pc.OnExitLadder += HandleOnExitLadder;
		pc.OnHitGround += HandleOnHitGround;
		pc.OnJumpAction += HandleOnJumpAction;
		pc.OnWallJumpAction += HandleOnWallJumpAction;


		cpp.OnCheckpointEnter += HandleOnCheckpointEnter;
		cpp.OnCheckpointExit += HandleOnCheckpointExit;

		pl.OnPlayerLostLife += HandleOnPlayerLostLife;
		pl.OnPlayerWithoutLives += HandleOnPlayerWithoutLives;
		pl.OnPlayerGainLife += HandleOnPlayerGainLife;
		pl.OnPlayerGainHitPoints += HandleOnPlayerGainHitPoints;
		pl.OnPlayerDeath += HandleOnPlayerDeath;
		pl.OnPlayerDeathTouch += HandleOnPlayerDeathTouch;
		pl.OnPlayerHit += HandleOnPlayerHit;
		pl.OnPlayerRespawn += HandleOnPlayerRespawn;

	}

	void showEatMsg() {
		if (numEatMsgs == 0) {
			StopCoroutine ("hideEat");
			StartCoroutine ("showEat");
		}
		numEatMsgs++;
	}

	IEnumerator showEat () {
		spEat.enabled = true;
		float t = 0;
		float tm = 0.5f;
		Vector3 sp = spEat.transform.localScale;
		Vector3 sa = Vector3.one * 1.5f;
		while (true) {
			// t advances 2 per second and PingPong(t,1) rises from 0 to 1 and falls back. The
			// scale therefore pulses between its starting value and 1.5 once a second until
			// stopped. After a hide, the starting value is zero.
			float p = Mathf.PingPong(t,1);
			spEat.transform.localScale = Vector3.Lerp(sp,sa,p);
			yield return null;
			t += 2f * Time.deltaTime;
		}
	}

	void hideEatMsg () {
		numEatMsgs--;
		if (numEatMsgs <= 0) {
			numEatMsgs = 0;
			StopCoroutine ("showEat");
			StartCoroutine ("hideEat");
		}
	}

	IEnumerator hideEat () {
		float t = 0;
		float tm = 0.3f;
		Vector3 sp = spEat.transform.localScale;
		Vector3 sa = Vector3.zero;
		while (t < tm) {
			float p = t/tm;
			spEat.transform.localScale = Vector3.Lerp(sp,sa,p);
			yield return null;
			t += Time.deltaTime;
		}
		spEat.enabled = false;
	}

	void mordeuu () {
		hideEatMsg ();
		atirou = true;
		ShowNhoc ();
		anim.Play ("morde");
		// atirou keeps LateUpdate from replacing the "morde" clip until it is cleared 0.2 s later.
		Invoke ("Pshoot_OnShootEnd", 0.2f);

	}

	void ShowNhoc () {
		StopCoroutine ("showNhoc");
		StartCoroutine ("showNhoc");
	}

	/// <summary>
	/// Pops the message in from zero to full size over 0.5 s with Tools.elasticOut easing, then
	/// shrinks it linearly to zero over 0.5 s; ShowNhoc restarts it if it is running.
	/// </summary>
	IEnumerator showNhoc () {
		spNhoc.enabled = true;
		float t = 0;
		float tm = 0.5f;
		Vector3 sp = Vector3.zero;
		Vector3 sa = Vector3.one;
		while (t < tm) {
			float p = t/tm;
			spNhoc.transform.localScale = Vector3.Lerp(sp,sa,Tools.elasticOut(p));
			yield return null;
			t += Time.deltaTime;
		}
		t = 0;
		while (t < tm) {
			float p = t/tm;
			spNhoc.transform.localScale = Vector3.Lerp(sa,sp,p);
			yield return null;
			t += Time.deltaTime;
		}
		spNhoc.enabled = false;
	}

	void HandleOnAttackEnd () {
	}

	void Pshoot_OnShootEnd () {
		atirou = false;
	}

	void Pshoot_OnShoot () {
		atirou = true;
		anim.Play ("attack");
	}

	void HandleOnAttack (int num) {
	}

	void HandleOnPlayerGainHitPoints () {
	}
	void HandleOnPlayerGainLife () {
	}
	void HandleOnPlayerWithoutLives () {
	}
	void HandleOnPlayerLostLife () {
	}

	void HandleOnPaintCursorReset () {
	}
	void HandleOnPaintAmountEmpty () {
	}
	void HandleOnPaintFail () {
	}

	void HandleOnSliding (int dir) {
	}



	void HandleOnPaintDeactivate () {
	}
	void HandleOnPaintActivate () {
	}
	void HandleOnPlayerDeathTouch () {
	}

	void HandleOnPaintRemoveEnd () {
	}
	void HandleOnPaintRemoveStart () {
	}

	void HandleOnMouseEndPaint () {
	}
	void HandleOnMouseStartPaint () {
	}

	void HandleOnMouseExit () {
	}

	void HandleOnMouseEnter () {
	}

	void HandleOnStomp () {
		StopCoroutine ("Stretch");
		StartCoroutine ("Stretch");
	}

	void HandleOnPlayerRespawn () {
		death = false;
	}

	void HandleOnPlayerHit () {
		hit = true;
		anim.Play ("hit");
		// The hit flag keeps the "hit" clip on screen for 0.2 s before LateUpdate takes over
		// again.
		Invoke ("HitReset", 0.2f);
	}

	void HitReset () {
		hit = false;
	}

	void HandleOnPlayerDeath () {
		death = true;
		anim.Play ("death");
	}

	void HandleOnCheckpointExit (DPEntity dpe) {
	}

	void HandleOnCheckpointEnter (DPEntity dpe) {
	}

	void HandleOnWallJumpAction (int dir) {
	}

	void HandleOnJumpAction () {
		StopCoroutine ("Stretch");
		StartCoroutine ("Stretch");
	}

	IEnumerator Stretch () {
		float t=0;
		float tempo = 0.2f;
		while (t <= tempo) {
			float perc = t/tempo;
			// Stretch raises the sprite's y scale by up to a quarter of Tools.JumpReaction over
			// 0.2 s, and Squash lowers it by up to half. Both end by resetting the scale to 1.
			float x = Tools.JumpReaction(perc) * 0.25f;
			animTranf.localScale = new Vector3(1f,1f + x, 1f);
			yield return null;
			t += Time.deltaTime;
		}
		animTranf.localScale = new Vector3 (1, 1, 1);
	}

	IEnumerator Squash () {
		float t=0;
		float tempo = 0.2f;
		while (t <= tempo) {
			float perc = t/tempo;
			float x = Tools.JumpReaction(perc) * 0.5f;
			animTranf.localScale = new Vector3(1f,1f - x, 1f);
			yield return null;
			t += Time.deltaTime;
		}
		animTranf.localScale = new Vector3 (1, 1, 1);
	}

	void HandleOnHitGround () {
		StopCoroutine ("Squash");
		StartCoroutine ("Squash");
	}

	void HandleOnExitLadder () {
	}

	void HandleOnEnterLadder () {
	}
	void HandleOnAirJumpAction () {
	}

	void LateUpdate () {
		if (anim == null)
			return;
		
		// The checks run in priority order (death, then hit, then attack), so whichever is set
		// keeps its clip playing.
		if (death)
			return;
		
		if (hit)
			return;
		
		if (atirou)
			return;
		
		if (pc.isTopDown) {
			if (pc.Velocity.magnitude > 0.3f) {
				anim.Play ("swimWalk");
			}
			else
				anim.Play ("swimStand");
			return;
		}
		
		if (pc.OnGround) {
			float mod = Mathf.Abs (pc.Velocity.x);
			// mod becomes 0.2 of the current speed plus 0.8 of the last value. From rest at speed
			// 1 this gives 0.2, 0.36, then 0.488, so "walk" starts on the third grounded frame.
			// lastVelX changes only on the ground.
			mod += 0.8f * (lastVelX - mod);

			lastVelX = mod;
			
			if (mod > 0.3f) {
				anim.Play ("walk");
			}
			else
				anim.Play ("stand");
			
		}
		
		if (!pc.OnGround) {
			// While the player rises in the air, the current clip keeps playing; falling, or zero
			// vertical speed, plays "down".
			if (pc.Velocity.y > 0)
				return;
			anim.Play ("down");
		}
	}
}
