/*
 * Turns PlayerAttack events into effects. An attack sets pc.Bloqueio and, after the preparation
 * time, pushes the player along its facing. The hit moment enables the hitbox group on the facing
 * side with damage Dano. Attack end clears Bloqueio.
 */
using UnityEngine;
using System.Collections;

public class PlayerAttackLogic : MonoBehaviour {
	PlatformController pc;
	PlayerLife pl;
	PlayerHitBoxGroup[] phg;
	PlayerAttack pa;
	public int Dano = 1;
	// Use this for initialization
	void Start () {
		phg = new PlayerHitBoxGroup[2];

		phg[0] = transform.Find("AttackHitBoxesL").GetComponent<PlayerHitBoxGroup>();
		phg[1] = transform.Find("AttackHitBoxesR").GetComponent<PlayerHitBoxGroup>();
		pc = GetComponent<PlatformController>();
		pl = GetComponent<PlayerLife>();
		pa = GetComponent<PlayerAttack>();
		pa.OnAttack += HandleOnAttack;
		pa.OnAttackEnd += HandleOnAttackEnd;
		pa.OnAttackDoAttack += HandleOnAttackDoAttack;
	}

	void HandleOnAttackDoAttack (int num) {

		int dano = Dano;

		// The hitbox stays up for the hitbox time minus the preparation time; a FACING_DIR other
		// than -1 or 1 enables neither group.
		if (pc.FACING_DIR == -1)
			phg [0].AtivaHitbox (pa.AttackTimeHitboxTime - pa.AttackTimePreparationTime,dano);
		if (pc.FACING_DIR == 1)
			phg [1].AtivaHitbox (pa.AttackTimeHitboxTime - pa.AttackTimePreparationTime,dano);
	}

	public void DesativaAtaque () {
		phg [0].DesativaHitBox ();
		phg [1].DesativaHitBox ();

	}

	void HandleOnAttackEnd () {
		pc.Bloqueio = false;
	}

	void HandleOnAttack (int num) {
		pc.Bloqueio = true;

		StartCoroutine (Knockback (num));
	}

	IEnumerator Knockback (int num) {

		yield return new WaitForSeconds (pa.AttackTimePreparationTime);
		const float forca = 2f;

		// The push grows with the combo index: num 0 gives 2 units and num 2 gives 6, plus 1
		// upward while jumping.
		Vector3 dir = pc.DirectionToVector() * forca * (num + 1);

		if (pc.OnJump) {
			dir.y += 1;
		}

		pc.DoKnockback (false, 0.1f, dir.x, dir.y);
	}
}
