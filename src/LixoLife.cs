/*
 * A piece of litter that sways and takes hits from the player's attack. Each frame it rocks
 * between angle and -angle degrees and checks for overlap with an entity of type
 * "PlayerAttackHitbox"; on contact it destroys that hitbox's parent object and loses one life. A
 * remaining life brings a red flash, sound and camera shake, while the last one reports the pickup
 * to UILixoCounter and shrinks the object to nothing before destroying it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LixoLife : MonoBehaviour {
	public int Life	= 3;
	private DPEntity dpe;
	private SpriteRenderer sp;
	private ParticleSystem ps;
	private UILixoCounter counter;
	private Animator anim;

	public Sprite[] sps;

	public float angle 		= 5;
	public float speed 		= 0.1f;
	private float phase 	= 0;
	private float timer 	= 0;
	private float tmp 		= 0;

	void Start() {
		anim 	= GetComponentInChildren<Animator> ();
		counter	= GameObject.FindObjectOfType<UILixoCounter>();
		dpe		= GetComponent<DPEntity> ();
		sp		= GetComponentInChildren<SpriteRenderer> ();
		ps		= transform.Find ("ParticleSwim").GetComponent<ParticleSystem> ();

		// sps must hold at least one sprite, or the index is out of range.
		sp.sprite = sps [UnityEngine.Random.Range (0, sps.Length)];
		phase 	= (UnityEngine.Random.value);
		tmp 	= phase;
	}

	void Update () {
		tmp += speed * Time.deltaTime;
		// PingPong over Time.time rises from 0 to 1 in one second and falls back in the next, so
		// with angle 5 the sprite turns from 5 to -5 degrees and back every two seconds.
		timer = Mathf.PingPong(Time.time, 1);

		sp.transform.localRotation 	= Quaternion.Euler (0,0, Mathf.Lerp (angle, -angle, timer));

		DPEntity dpee = dpe.Collide("PlayerAttackHitbox", dpe.x, dpe.y);

		// The Life > 0 check stops a shrinking piece from being hit again, and destroying the
		// hitbox's parent removes the attack so it cannot hit in later frames.
		if(dpee != null && Life > 0) {
			Destroy (dpee.transform.parent.gameObject);
			Life--;
			if (Life < 0) {
				Life = 0;
			}

			if (Life <= 0) {
				Death ();
			} else {
				Hit ();
			}
		}
	}

	void Hit() {
		StartCoroutine (hit ());
	}

	IEnumerator hit() {
		// Sound 3 has probability one half, and sounds 4 and 5 one quarter each.
		if (UnityEngine.Random.value < 0.5f) {
			GameManager.Instance.SoundPlay (3);
		} else {
			if (UnityEngine.Random.value < 0.5f) {
				GameManager.Instance.SoundPlay (4);
			} else {
				GameManager.Instance.SoundPlay (5);
			}
		}

		GameManager.Instance.CreateCamShake2 (45, 2, 0.2f);

		sp.color = Color.red;

		ps.Emit (25);

		yield return new WaitForSeconds (0.3f);

		sp.color = Color.white;
	}

	void Death() {
		if (UnityEngine.Random.value < 0.5f) {
			GameManager.Instance.SoundPlay (3);
		} else {
			if (UnityEngine.Random.value < 0.5f) {
				GameManager.Instance.SoundPlay (4);
			} else {
				GameManager.Instance.SoundPlay (5);
			}
		}

		GameManager.Instance.CreateCamShake2 (45, 2, 0.2f);

		sp.color = Color.red;

		Debug.Log ("Coletou lixo");

		// The counter is told at death rather than at destruction, so the count changes before the
		// 0.3 s shrink ends.
		counter.UpdateLixo ();

		StartCoroutine (OnDeath());
	}

	IEnumerator OnDeath() {

		ps.Play ();
		ps.Emit (50);

		// Scales the whole object from 1 toward 0 over 0.3 s, then destroys it.
		float t = 0;
		float tm = 0.3f;

		Vector3 v1 = Vector3.one;
		Vector3 v2 = Vector3.zero;

		while (t < tm) {
			float p = t / tm;

			transform.localScale = Vector3.Lerp (v1, v2, p);

			yield return null;
			t += Time.deltaTime;
		}
		
		Destroy (gameObject);
	}
}
