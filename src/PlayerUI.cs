/*
 * Connects player events to the HUD: hits and healing update the life icons, hits also flash and
 * shake the screen, death plays a slow-motion fade before loading FaseBase, and each shot briefly
 * whitens the charge bar fill.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class PlayerUI : MonoBehaviour {

	public Slider attackBar;
	public UIPlayerLife lifeBar;

	Image im;
	PlayerShoot ps;
	PlayerLife pl;

	Color barColor;

	float valor = 1f;


	void Start () {
		ps = this.GetComponent<PlayerShoot>();
		pl = this.GetComponent<PlayerLife>();

		pl.OnPlayerHit += Pl_OnPlayerHit;
		pl.OnPlayerDeath += Pl_OnPlayerDeath;
		pl.OnPlayerGainHitPoints += Pl_OnPlayerGainHitPoints;
		ps.OnShoot += Ps_OnShoot;

		// The fill's starting color is kept so blink and Update can restore it after white or red.
		barColor = attackBar.transform.Find("Fill Area/Fill").GetComponent<Image>().color;
		im = attackBar.transform.Find("Fill Area/Fill").GetComponent<Image>();

		lifeBar.SetCurrentLife( pl.HitPointsCurrent );
	
	}

	void Pl_OnPlayerDeath() {
		// Picks sound 3 with probability 0.5, and 4 or 5 with 0.25 each.
		if (Random.value < 0.5f) {
			GameManager.Instance.SoundPlay(3);
		} else {
			if (Random.value < 0.5f) {
				GameManager.Instance.SoundPlay(4);
			} else {
				GameManager.Instance.SoundPlay(5);
			}
		}

		StartCoroutine(morte());
	}

	IEnumerator morte() {
		
		// WaitForSeconds uses scaled time, so at 0.2 the two waits last about 1 s and 5 s of real
		// time.
		Time.timeScale = 0.2f;
		GameManager.Instance.SetCameraBWMix(0f, 1f);
		GameManager.Instance.CreateScreenFlash(0.1f, Color.red);
		yield return new WaitForSeconds(0.2f);
		GameManager.Instance.CreateFadeOut(1f);
		yield return new WaitForSeconds(1);
		Time.timeScale = 1f;
		DPLoadScreen.Instance.LoadLevel("FaseBase", false, "LoadScreen");
		
	}

	void Pl_OnPlayerGainHitPoints() {
		lifeBar.SetCurrentLife( pl.HitPointsCurrent );
	}

	void Pl_OnPlayerHit() {
		if (Random.value < 0.5f) {
			GameManager.Instance.SoundPlay(3);
		} else {
			if (Random.value < 0.5f) {
				GameManager.Instance.SoundPlay(4);
			} else {
				GameManager.Instance.SoundPlay(5);
			}
		}

		lifeBar.SetCurrentLife( pl.HitPointsCurrent );
		GameManager.Instance.CreateScreenFlash( 0.1f, new Color( 1f, 0.0f, 0f, 0.5f));
		GameManager.Instance.CreateCamShake2( 0.0f, 5f, 0.1f);
	}

	void Ps_OnShoot() {
		// Stopping by name first restarts the flash on rapid shots instead of running two blinks
		// at once.
		StopCoroutine("blink");
		StartCoroutine("blink");
	}

	IEnumerator blink() {

		float t = 0;
		float tm = 0.1f;

		while(t < tm) {
			float perc = t/tm;

			im.color = Color.white;

			yield return null;
			t += Time.deltaTime;
		}

		im.color = barColor;

	}


	void Update () {

		// The bar moves at most 0.2 per frame toward the charge, so going from 1 to 0.4 takes
		// three frames.
		valor = Mathf.MoveTowards(valor, ps.CurrentCharge, 0.2f);
		attackBar.value = valor;


		if (ps.CurrentCharge < ps.ShootCost) {
			im.color = Color.red;
		} else {
			// Skipping white leaves a running blink visible until blink restores the color itself.
			if (im.color != Color.white)
				im.color = barColor;
		}

	}


}
