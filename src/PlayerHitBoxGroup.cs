/*
 * Gives each child DPEntity a PlayerAttackHitbox owned by the parent object's DPEntity, then hides
 * the group. AtivaHitbox sets the damage and keeps the hitboxes active for a given time before
 * hiding them again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerHitBoxGroup : MonoBehaviour {

	public DPEntity[] hitboxes;
	PlayerAttackHitbox[] hitboxesVector;
	List<PlayerAttackHitbox> danos = new List<PlayerAttackHitbox> ();

	void Start () {
		
		hitboxes = transform.GetComponentsInChildren<DPEntity>();
		foreach (DPEntity dpe in hitboxes) {
			dpe.type = string.Empty;
			var dano = dpe.gameObject.AddComponent<PlayerAttackHitbox>();
			dano.parent = transform.parent.GetComponent<DPEntity>();
			danos.Add (dano);
		}
		hitboxesVector = danos.ToArray ();

		gameObject.SetActive (false);
	}

	public void AtivaHitbox (float duration,int dano) {
		// The object must be active first, since Unity cannot start a coroutine on an inactive
		// GameObject.
		gameObject.SetActive (true);
		foreach (var d in hitboxesVector) {
			d.dano = dano;
		}
		StartCoroutine (hitBoxTime (duration));
	}

	/// <summary>
	/// Deactivating the object also halts a running hitBoxTime, so an early call ends the hit
	/// window at once.
	/// </summary>
	public void DesativaHitBox () {
		foreach (var d in hitboxesVector) {
			d.Desativa ();
		}	gameObject.SetActive (false);
	}

	IEnumerator hitBoxTime (float time) {
		foreach (var d in hitboxesVector) {
			d.Ativa ();
		}
		yield return new WaitForSeconds(time);
		foreach (var d in hitboxesVector) {
			d.Desativa ();
		}
		this.gameObject.SetActive (false);
	}
}
