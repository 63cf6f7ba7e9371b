/*
 * Switches the player's platform controller between a top-down swimming mode and a side-on ground
 * mode when the attached trigger zone reports an entry. Start picks one enter handler from
 * ModeTerra, so each zone switches only one way, and each handler returns early if the controller
 * is already in its target mode, so repeated entries change nothing.
 */
using UnityEngine;

[RequireComponent(typeof(TriggerZone))]
public class AirDetection : MonoBehaviour {
	private TriggerZone tz;
	private PlatformController pc;
	public bool ModeTerra;
	private bool entrou;

	void Start () {
		tz 	= GetComponent<TriggerZone>();
		pc	= DPEngine.GetInstance("Player").GetComponent<PlatformController>();

		if (ModeTerra) {
			tz.OnEnter += new TriggerZone.ZoneEvent (Tz_OnTerra);
		} else {
			tz.OnEnter += new TriggerZone.ZoneEvent (Tz_OnAgua);
		}

		tz.OnExit += new TriggerZone.ZoneEvent (Tz_OnExit);
	}

	void Tz_OnExit (int param, DPEntity other)
	{
	}

	void Tz_OnAgua (int param, DPEntity other)
	{
		if (pc.isTopDown) {
			return;
		}

		Debug.Log ("modo agua");

		// Picks sound 1 or 2 with even odds.
		if (Random.value < 0.5f) {
			GameManager.Instance.SoundPlay (1);
		} else {
			GameManager.Instance.SoundPlay (2);
		}

		pc.isTopDown 	= true;
		pc.useGravity 	= false;
		pc.useYMovement = true;
		pc.useJump 		= false;

		// The CaiuAgua message is sent only on the switch into water; the switch back to ground
		// sends none.
		pc.SendMessage ("CaiuAgua");
	}

	void Tz_OnTerra (int param, DPEntity other)
	{
		if (!pc.isTopDown) {
			return;
		}

		Debug.Log ("modo terra");
		GameManager.Instance.SoundPlay (13);

		pc.isTopDown 	= false;
		pc.useGravity 	= true;
		pc.useYMovement = false;
		pc.useJump 		= true;
	}
}
