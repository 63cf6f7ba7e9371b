/*
 * Shows one child Image per hit point: SetCurrentLife fades and grows in the first val icons and
 * fades and shrinks the rest, each over 0.2 s in its own coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIPlayerLife : MonoBehaviour {

	public Image[] sprites;

	void Start () {

		sprites = this.GetComponentsInChildren<Image>();

	}

	public void SetCurrentLife(int val) {

		// Icons follow the child order returned by GetComponentsInChildren, so the first val
		// children count as remaining life.
		for(int i=0;i < val;++i) {
			StartCoroutine( ShowItem( sprites[i] ));
		}

		for(int i=val;i < sprites.Length;++i) {
			StartCoroutine( HideItem( sprites[i] ) );
		}


	}

	IEnumerator ShowItem( Image img ) {

		float t = 0;
		float tm = 0.2f;

		Color initial = img.color;
		Color final = initial;
		final.a = 1;

		// Icons already nearly opaque are left alone, so repeated calls don't replay the pop-in.
		if (initial.a > 0.9f)
			yield break;

		while(t < tm) {
			float perc = t/tm;

			img.color = Color.Lerp( initial, final, perc);
			img.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, perc);

			yield return null;
			t += Time.deltaTime;
		}

		img.color = final;
		img.transform.localScale = Vector3.one;

	}

	IEnumerator HideItem( Image img ) {
		
		float t = 0;
		float tm = 0.2f;
		
		Color initial = img.color;
		Color final = initial;
		final.a = 0;
		
		if (initial.a < 0.1f)
			yield break;
			
		
		while(t < tm) {
			float perc = t/tm;
			
			img.color = Color.Lerp( initial, final, perc);
			img.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, perc);
			
			yield return null;
			t += Time.deltaTime;
		}
		
		img.color = final;
		img.transform.localScale = Vector3.zero;
		
	}

}
