/*
 * Runs the player's melee combo from the "Use" input. Each Attack coroutine passes through a
 * preparation, a hitbox and a follow-up phase, raising events along the way. A fresh press during
 * the follow-up phase starts the next step in a new coroutine, up to MaxCombos steps, and
 * cooldowns block new attacks.
 */
using UnityEngine;
using System.Collections;

public class PlayerAttack : MonoBehaviour {

	DPEntity dpe;
	PlatformController pc;
		
	public delegate void PlayerAttackEvent();
	public delegate void PlayerAttackEvent2(int num);
	public event PlayerAttackEvent2 OnAttack;
	public event PlayerAttackEvent2 OnAttackDoAttack;
	public event PlayerAttackEvent OnAttackEnd;
	public event PlayerAttackEvent OnAttackFail;
	public event PlayerAttackEvent OnAttackFinished;
	
	public int AttackNum=0;
	public bool atacando=false;
	
	public int MaxCombos = 1;
	public float AttackTime = 0.5f;
	public float AttackTimePreparationTime = 0.1f;
	public float AttackTimeHitboxTime = 0.3f;
	public float AttackTimeLastHitWait = 0.2f;
		
	void Start () {
		dpe = GetComponent<DPEntity>();
		pc = GetComponent<PlatformController>();
	}
	
	bool attackCooldown=false;
	string AttackKey="Use";
	bool soltou=true;
	// Update is called once per frame
	void Update () {
		// While Trava is set, the player cannot attack.
		if (pc.Trava) return;
		
		if (cInput.GetKeyUp(AttackKey)) {
			soltou = true;
		}
		
		// soltou requires the key to be released between attacks, so holding it down does not
		// repeat them.
		if (!atacando && !attackCooldown && soltou && cInput.GetKey(AttackKey)) {
			soltou = false;
			StartCoroutine(Attack());
		}
	}
	
	public void StopAttack() {
		if (atacando) {
			// Also stops any running cooldown, which is then restarted below whether or not an
			// attack was running.
			StopAllCoroutines();
			atacando = false;
			AttackNum = 0;
			if (OnAttackEnd != null) {
				OnAttackEnd();
			}
			if (OnAttackFinished != null) {
				OnAttackFinished();
			}
		}
		StartCoroutine(cooldown());
	}
	
	IEnumerator cooldown() {
		attackCooldown = true;
		yield return new WaitForSeconds(0.3f);
		attackCooldown = false;
	}
	
	IEnumerator Attack() {		
		atacando = true;
		
		if (OnAttack != null) {
			OnAttack(AttackNum);
		}
		
		float timer = 0;
		int estado=0;
		// With the defaults, OnAttackDoAttack fires at 0.1 s and OnAttackEnd at 0.3 s; until 0.5 s
		// a new press chains the combo. The final step breaks out at the hitbox end.
		while(timer <= AttackTime) {
			if (estado == 0 && timer >= AttackTimePreparationTime) {
				if (OnAttackDoAttack != null) {
					OnAttackDoAttack(AttackNum);
				}
				estado = 1;
			}
			else if (estado == 1 && timer >= AttackTimeHitboxTime) {
				if (OnAttackEnd != null) {
					OnAttackEnd();
				}
				
				if (AttackNum == MaxCombos-1) break;
				estado = 2;
			}
			else if (estado == 2 && (soltou && cInput.GetKey(AttackKey))) {
				soltou = false;
				estado = 3;
				AttackNum++;
				// The next step starts in its own coroutine while atacando stays true.
				StartCoroutine(Attack());
				yield break;
			}
			
			yield return null;
			timer += Time.deltaTime;
		}
		
		// After the final step, a further AttackTimeLastHitWait seconds pass before another attack
		// can start.
		if (AttackNum == MaxCombos-1) {
			attackCooldown=true;						
			yield return new WaitForSeconds (AttackTimeLastHitWait);
			attackCooldown=false;
		}

		
		if (OnAttackFinished != null) {
			OnAttackFinished();
		}
		atacando = false;
		AttackNum=0;
	}
}
