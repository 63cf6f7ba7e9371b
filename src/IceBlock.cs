/*
 * Drives an ice block's look from its EnemyLife events. Start subscribes to hit and death and
 * plays the animator state named "dano" plus the current hit points, so 3 hit points plays
 * "dano3". A hit tints the sprite red for 0.3 seconds and then plays the matching damage state;
 * death clears the entity type and bursts particles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IceBlock : MonoBehaviour {
	private SpriteRenderer sp;
	private ParticleSystem ps;
	private EnemyLife el;
	private Animator anim;

	void Start () {
		anim = this.GetComponentInChildren<Animator> ();

		el = GetComponent<EnemyLife> ();

		el.OnEnemyHit += new EnemyLife.onPlayerEvent (El_OnEnemyHit);
		el.OnEnemyDeath += new EnemyLife.onPlayerEvent (El_OnEnemyDeath);

		sp = GetComponentInChildren<SpriteRenderer> ();
		ps = transform.Find ("ParticleSwim").GetComponent<ParticleSystem> ();

		anim.Play ("dano" + el.HitPointsCurrent);
	}

	void El_OnEnemyDeath ()
	{
		StartCoroutine (death ());
	}

	IEnumerator death ()
	{
		GetComponent<DPEntity> ().type = string.Empty;

		ps.Play ();
		ps.Emit (50);
		yield return new WaitForSeconds (el.DeathWaitTime);
	}

	void El_OnEnemyHit ()
	{
		StartCoroutine (hit ());
	}

	IEnumerator hit()
	{
		sp.color = Color.red;

		yield return new WaitForSeconds (0.3f);

		sp.color = Color.white;

		// Hit points are read after the red flash, so the state shown reflects any damage taken
		// during the wait.
		anim.Play ("dano" + el.HitPointsCurrent);
	}



	void Update () {
		
	}
}
