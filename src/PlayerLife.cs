/*
 * Keeps hit points and lives. PlayerHit applies enemy damage, then ignores further hits until a
 * cooldown taken from pc.knockbackTime runs out. Reaching zero hit points or touching a "hazard"
 * starts death. Death locks the controller and spends a life; while lives stay at zero or above,
 * it waits 4 s, repositions the player through ReposicionaJogador and refills hit points.
 */
using UnityEngine;
using System.Collections;

public class PlayerLife : MonoBehaviour {
	public delegate void onPlayerEvent();
	public event onPlayerEvent OnPlayerHit;
	public event onPlayerEvent OnPlayerDeath;
	public event onPlayerEvent OnPlayerDeathTouch;
	public event onPlayerEvent OnPlayerRespawn;
	public event onPlayerEvent OnPlayerLostLife;
	public event onPlayerEvent OnPlayerWithoutLives;
	public event onPlayerEvent OnPlayerGainLife;
	public event onPlayerEvent OnPlayerGainHitPoints;

	public int LifeCurrent = 10;
	public int LifeMax = 10;
	public int HitPointsCurrent = 10;
	public int HitPointsMax = 10;

	DPEntity dpe;
	DPEntity lifehitbox;
	PlatformController pc;

	/// <summary>
	/// Set from death until respawn, so a player still on a hazard during the 4 s wait is not
	/// killed again every frame.
	/// </summary>
	bool resetou;

	float hitCooldownTimer;
	float hitCooldownTime = 0.4f;
	/// <summary>
	/// Starts false, but the first Update sets it true because the timer, 0 minus deltaTime, is
	/// already negative.
	/// </summary>
	bool canReceiveDamage;

	/// <summary>
	/// True from death until respawn, and PlayerHit ignores hits while it is set; once lives run
	/// out it stays set.
	/// </summary>
	bool morto;

	void Start () {
		
		dpe = GetComponent<DPEntity> ();
		pc = GetComponent<PlatformController>();
		lifehitbox = transform.Find ("LifeHitbox").GetComponent<DPEntity>();
	}

	/// <summary>
	/// Only the upper bound is clamped: with HitPointsMax 10 and a current value of 8, adding 5
	/// gives 10.
	/// </summary>
	public void AddHitPoints (int quantity) {
		HitPointsCurrent += quantity;
		if (HitPointsCurrent > HitPointsMax) {
			HitPointsCurrent = HitPointsMax;
		}
		if (OnPlayerGainHitPoints != null)
			OnPlayerGainHitPoints ();
	}

	public void AddLife (int quantity = 1) {
		LifeCurrent += quantity;
		if (LifeCurrent > LifeMax) {
			LifeCurrent = LifeMax;
		}
		if (OnPlayerGainLife != null)
			OnPlayerGainLife ();
	}

	public void PlayerHit (EnemyHurtPlayer ehp) {

		if (!canReceiveDamage)
			return;
		
		if (morto)
			return;

		canReceiveDamage = false;
		hitCooldownTimer = pc.knockbackTime;

		HitPointsCurrent = Mathf.Max (0, HitPointsCurrent - ehp.HurtDamage);

		ehp.HurtFeedback ();

		if (OnPlayerHit != null)
			OnPlayerHit ();
		
		pc.DoKnockback(ehp.parent.centerX - dpe.centerX > 0,ehp.HurtDuration,ehp.HurtSpeedX,ehp.HurtSpeedY);

		Debug.Log ("player hit!");

		// Hit points are clamped to zero before OnPlayerHit so displays never show a negative value.
		if (HitPointsCurrent <= 0) {
			Debug.Log ("player death\t!");
			HitPointsCurrent = 0;
			PlayerDeath ();
		}


	}


	void Update () {

		if (!canReceiveDamage) {
			hitCooldownTimer -= Time.deltaTime;
			if (hitCooldownTimer < 0f) {
				canReceiveDamage = true;
			}
		}

		if (!resetou && dpe.Collide ("hazard", dpe.x, dpe.y) != null)
			PlayerDeath ();
	}

	public void PlayerDeath () {
		resetou = true;
		if (OnPlayerDeath != null)
			OnPlayerDeath ();
		ReSpawn ();
	}
	public void PlayerDeathTouch () {
		resetou = true;

		if (OnPlayerDeathTouch != null)
			OnPlayerDeathTouch ();
		
		ReSpawn ();
	}

	void ReSpawn () {
		morto = true;
		StartCoroutine ("OnDie");
	}


	IEnumerator OnDie () {
		pc.Trava = true;

		LifeCurrent--;

		if (OnPlayerLostLife != null) 
			OnPlayerLostLife ();

		// Lives start at 10, so the eleventh death takes LifeCurrent to -1 and ends here, with the
		// controller still locked and no respawn.
		if (LifeCurrent < 0) {
			if (OnPlayerWithoutLives != null)
				OnPlayerWithoutLives ();
			yield break;
		}

		yield return new WaitForSeconds (4f);
		SendMessage ("ReposicionaJogador");
		morto = false;
		resetou = false;
		pc.Trava = false;
		pc.Velocity += Vector2.right;

		HitPointsCurrent = HitPointsMax;
		if (OnPlayerRespawn != null)
			OnPlayerRespawn ();
	}

	void OnGUI() {
	}
}
