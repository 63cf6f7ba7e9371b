/*
 * Loops a pulse on this sprite forever: each half-second cycle fades it from transparent to opaque
 * and grows it to 1.5 times its starting scale, while the sibling named "sprite" shrinks from 1.5
 * to 1. A random start delay of up to half a second keeps separate lights out of step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlinkLight : MonoBehaviour {
	private SpriteRenderer sp;
	private SpriteRenderer spImg;
	private float phase;

	void Start () {
		sp 		= GetComponent<SpriteRenderer> ();
		// The parent must have a child named "sprite" with a SpriteRenderer, or Start throws.
		spImg 	= transform.parent.Find ("sprite").GetComponent<SpriteRenderer> ();
		phase	= Random.value;
		StartCoroutine (blink ());
	}
	
	IEnumerator blink() {
		Color c1 	= new Color (sp.color.r, sp.color.g, sp.color.b, 0);
		Color c2 	= new Color (sp.color.r, sp.color.g, sp.color.b, 1);

		// Both scales are captured once before the loop, so every cycle restarts from the original
		// size instead of compounding.
		Vector3 v1 	= sp.transform.localScale * 1;
		Vector3 v2	= sp.transform.localScale * 1.5f;

		Vector3 vi1 = Vector3.one;
		Vector3 vi2 = Vector3.one * 1.5f;

		yield return new WaitForSeconds (0.5f * phase);

		while (true) {
			float t 	= 0;
			float tm 	= 0.5f;

			while (t < tm) {
				float perc = t / tm;

				sp.color = Color.Lerp (c1, c2, perc);


				sp.transform.localScale = Vector3.Lerp (v1, v2, perc);

				spImg.transform.localScale = Vector3.Lerp (vi1, vi2, 1 - perc);

				yield return null;
				t += Time.deltaTime;
			}

			yield return null;
		}
	}

	void Update () {
	}
}
