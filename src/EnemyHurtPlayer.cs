using UnityEngine;

/// <summary>
/// Hurts the player through the "LifeHitbox" entity it overlaps: PlayerHit(this) carries the
/// damage and the knockback.
/// </summary>
public class EnemyHurtPlayer : MonoBehaviour {
	public int HurtDamage = 1;
	public float HurtDuration = 0.4f;
	public float HurtSpeedX = 3;
	public float HurtSpeedY = 3;

	/* The enemy's body entity, that the knockback pushes away from */
	public DPEntity parent;

	DPEntity dpe;
	Animator anim;

	void Awake () {
		dpe = GetComponent<DPEntity> ();
		anim = GetComponentInChildren<Animator> ();
	}

	void Update () {
		DPEntity hit = dpe.Collide ("LifeHitbox", dpe.x, dpe.y);
		if (hit != null)
			hit.SendMessage ("PlayerHit", this);
	}

	public void HurtFeedback () {
		if (anim != null)
			anim.SetTrigger ("Hurt");
	}
}
