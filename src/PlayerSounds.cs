/*
 * Plays a random sound through GameManager on each jump and shot. A jump picks index 10 or 11 at
 * even odds; a shot picks 17 half the time and 18 or 19 a quarter of the time each.
 */
using UnityEngine;

public class PlayerSounds : MonoBehaviour {

	PlayerShoot ps;
	PlatformController pc;

	void Start () {
		ps = GetComponent<PlayerShoot> ();
		pc = GetComponent<PlatformController>();

		ps.OnShoot += Ps_OnShoot;
		pc.OnJumpAction += Pc_OnJumpAction;
	}

	void Pc_OnJumpAction ()
	{
		if (Random.value < 0.5f) {
			GameManager.Instance.SoundPlay(10);
		} else {
			GameManager.Instance.SoundPlay (11);
		}
	}

	void Ps_OnShoot ()
	{
		if (Random.value < 0.5f) {
			GameManager.Instance.SoundPlay(17);
		} else {
			if (Random.value < 0.5f) {
				GameManager.Instance.SoundPlay(18);
			} else {
				GameManager.Instance.SoundPlay(19);
			}
		}
	}

	void Update () {
	
	}
}
