/*
 * Counts collected litter and raises OnGameEnd when the count reaches the number of LixoLife
 * objects found at Start. Each UpdateLixo call restarts a 0.2 s shrink animation on the count
 * text, which shows the new number only when the animation ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UILixoCounter : MonoBehaviour {

	public delegate void lixoevent();
	public event lixoevent OnGameEnd;

	private int TotalLixo;
	public int currentLixo;

	public Text texto;
	public Text texto2;
	private bool gameEnd;

	public void UpdateLixo(){
		currentLixo++;

		// StopCoroutine by name works because the coroutine was started by name; a second quick
		// pickup cuts the first animation short.
		StopCoroutine ("lixo");
		StartCoroutine ("lixo");

		if (!gameEnd) {
			// gameEnd is set before the event fires and never cleared, so OnGameEnd fires at most
			// once.
			if (currentLixo == TotalLixo) {
				gameEnd = true;
				if (OnGameEnd != null) {
					OnGameEnd ();
				}
			}
		}
	}

	IEnumerator lixo() {
		float t = 0;
		float tm = 0.2f;

		Vector3 sc1 = Vector3.one;
		Vector3 sc2 = Vector3.one * 0.2f;

		while (t < tm) {
			float perc 					= t / tm;
			texto.transform.localScale 	= Vector3.Lerp (sc1, sc2, perc);

			yield return null;
			t += Time.deltaTime;
		}

		texto.transform.localScale = sc1;
		texto.text = string.Format("{0}", currentLixo);
	}

	void Start () {
		// Counts only LixoLife objects active when this Start runs.
		TotalLixo = FindObjectsOfType<LixoLife> ().Length;

		texto.text = string.Format("{0}", currentLixo);
		texto2.text = string.Format("/{0}", TotalLixo);

	}
		
	void Update () {
		
	}
}
