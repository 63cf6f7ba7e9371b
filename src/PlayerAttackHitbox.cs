/*
 * Turns the hitbox on or off by setting or clearing its DPEntity type tag.
 */
using UnityEngine;

public class PlayerAttackHitbox : MonoBehaviour {

	public DPEntity parent;
	DPEntity dpe;
	public int dano = 1;
	
	void Awake() {
		dpe = GetComponent<DPEntity>();
	}
	
	public void Ativa() {
		dpe.type = "PlayerAttackHitbox";
	}
	
	public void Desativa() {
		dpe.type = string.Empty;
	}
}
