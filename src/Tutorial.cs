/*
 * Shows a controls dialog the first time the attached trigger zone reports an entry, filling in
 * the key names bound in cInput, and hides it one second after the dialog's callback runs.
 */
using UnityEngine;

[RequireComponent(typeof(TriggerZone))]
public class Tutorial : MonoBehaviour {
	private TriggerZone tz;
	private bool mostrou;

	void Start () {
		tz = GetComponent<TriggerZone>();
		tz.OnEnter += new TriggerZone.ZoneEvent (Tz_OnEnter);
	}

	void Tz_OnEnter (int param, DPEntity other)
	{
		// mostrou is never reset, so every later entry shows nothing.
		if (mostrou) {
			return;
		}

		mostrou = true;

		GameManager.Instance.ShowDialog ("Controls",
			string.Format(	"Move with {0}, {1}, {2}, {3}\n" +
							"Shoot your Sonic Gun with '{4}'\n" +
							"Jump with '{5}'",
			cInput.GetText("Left"),
			cInput.GetText("Right"),
			cInput.GetText("Up"),
			cInput.GetText("Down"),
			cInput.GetText("Use"),
			cInput.GetText("Jump"))
			, null, null, 
			delegate() {Invoke("hide",1);});
	}

	void hide() {
		GameManager.Instance.HideDialog();
	}
	
	
	
	void Update () {
	
	}
}
