/*
 * Each frame checks for an overlapping "player" entity at this entity's position, raising OnEnter
 * once when overlap begins and OnExit once when it ends, both with param.
 */
using UnityEngine;

public class TriggerZone : MonoBehaviour {

	public event ZoneEvent OnEnter;
	public event ZoneEvent OnExit;
	private string[] tipos = {"player"};
	public int param;
	public bool DesativaQuandoSai = true;
	private ActivateObjectWhenVisible aowv;
	private DPEntity dpe;
	private bool entrou;


	void Start (){
		aowv = GetComponentInChildren<ActivateObjectWhenVisible>();
		dpe = GetComponent<DPEntity>();
	}
	void Update () {
		if (aowv != null && !aowv.IsAlive)
			return;
		DPEntity other = dpe.CollideTypes(tipos, dpe.x, dpe.y);
		if (entrou == false && other != null) {
			entrou = true;
			if (OnEnter != null)
				OnEnter(param, other);
		}
		// With DesativaQuandoSai false, entrou is never cleared, so OnEnter fires only once.
		if (!DesativaQuandoSai)
			return;
		if (entrou && other == null) {
			entrou = false;
			if (OnExit != null)
				OnExit(param, other);
		}
	}

	public delegate void ZoneEvent(int param, DPEntity other);

	

}
