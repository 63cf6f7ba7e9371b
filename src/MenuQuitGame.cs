/*
 * When quit is called, fades the screen out for two seconds and then loads the "menu" scene
 * through the load screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuQuitGame : MonoBehaviour {

	public void quit() {
		StartCoroutine (menu ());
	}

	IEnumerator menu() {
		GameManager.Instance.CreateFadeOut (2);

		yield return new WaitForSeconds (2);

		DPLoadScreen.Instance.LoadLevel ("menu", false, "LoadScreen");
	}
}
