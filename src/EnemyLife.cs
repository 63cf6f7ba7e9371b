using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each active player attack hitbox overlapping this entity takes its dano once; a stomp takes
/// one point. At zero the enemy dies once and its object goes after DeathWaitTime.
/// </summary>
public class EnemyLife : MonoBehaviour {
	public delegate void onPlayerEvent();
	public event onPlayerEvent OnEnemyHit;
	public event onPlayerEvent OnEnemyDeath;

	public int HitPointsCurrent = 3;
	public float DeathWaitTime = 1f;

	DPEntity dpe;
	bool morto;

	/* Hitboxes that already hit during their current activation */
	List<DPEntity> acertos = new List<DPEntity> ();

	void Awake () {
		dpe = GetComponent<DPEntity> ();
	}

	void Update () {
		// A hitbox switched off (or recycled to its pool) since then may hit again on its next activation.
		acertos.RemoveAll (h => h == null || h.type != "PlayerAttackHitbox" || !h.isActiveAndEnabled);

		DPEntity hit = dpe.Collide ("PlayerAttackHitbox", dpe.x, dpe.y);
		if (hit != null && !acertos.Contains (hit)) {
			acertos.Add (hit);
			Hit (hit.GetComponent<PlayerAttackHitbox> ().dano);
		}
	}

	void ActivateStomp () {
		Hit (1);
	}

	void Hit (int dano) {
		if (morto)
			return;

		HitPointsCurrent -= dano;
		if (HitPointsCurrent < 0)
			HitPointsCurrent = 0;

		if (OnEnemyHit != null)
			OnEnemyHit ();

		if (HitPointsCurrent == 0) {
			morto = true;
			if (OnEnemyDeath != null)
				OnEnemyDeath ();
			Destroy (gameObject, DeathWaitTime);
		}
	}
}
