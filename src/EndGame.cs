/*
 * Plays the ending once UILixoCounter raises OnGameEnd: a half-speed moment with a white flash and
 * particles, then an end sprite fades in, stays five seconds and fades out, and a screen fade
 * leads to loading the "menu" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(TriggerZone))]
public class EndGame : MonoBehaviour {

	private UILixoCounter lixo;
	public ParticleSystem endParticles;
	public SpriteRenderer spEndGame;
	
	void Start () {
		lixo = GameObject.FindObjectOfType<UILixoCounter>();
		lixo.OnGameEnd += new UILixoCounter.lixoevent (Lixo_OnGameEnd);
	}

	void Lixo_OnGameEnd ()
	{
		StartCoroutine (end ());
	}

	IEnumerator end ()
	{
		yield return null;

		// WaitForSeconds counts scaled time, so the following 0.5 s wait lasts about one real
		// second at this speed.
		Time.timeScale = 0.5f;

		GameManager.Instance.CreateScreenFlash (0.1f, Color.white);
		endParticles.enableEmission = true;

		Debug.Log ("EndGame");
		yield return new WaitForSeconds (0.5f);
		Time.timeScale = 1;
		yield return new WaitForSeconds (1f);

		// The End entra
		float t 	= 0;
		float tm 	= 1;
		Color c1 	= new Color (1, 1, 1, 0);
		Color c2 	= new Color (1, 1, 1, 1);

		// Fades alpha from 0 toward 1 over one second; the loop exits before perc reaches 1, so
		// alpha stops just short of full.
		while (t < tm) {
			float perc = t / tm;

			spEndGame.color = Color.Lerp (c1, c2, perc);

			yield return null;
			t += Time.deltaTime;
		}

		yield return new WaitForSeconds (5);

		// The End sai
		t 	= 0;
		tm 	= 1;
		c1 	= new Color (1, 1, 1, 0);
		c2 	= new Color (1, 1, 1, 1);

		while (t < tm) {
			float perc = t / tm;

			spEndGame.color = Color.Lerp (c2, c1, perc);

			yield return null;
			t += Time.deltaTime;
		}

		yield return new WaitForSeconds (1);

		// The two-second wait below matches this fade's length, so the scene loads only once the
		// screen is dark.
		GameManager.Instance.CreateFadeOut (2);

		yield return new WaitForSeconds (2);

		DPLoadScreen.Instance.LoadLevel ("menu", false, "LoadScreen");
	}
	
}
