/*
 * Handles the menu's start and quit buttons: each disables the CanvasGroup so a second press
 * cannot fire, starts a two-second fade-out, then either loads "FaseBase" through the load screen
 * or quits the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
 
public class MainMenu : MonoBehaviour {
	public CanvasGroup cg;

	void Start () {

	}
	
	void Update () {

	}

	public void StartGame() {
		cg.interactable = false;
		StartCoroutine (start ());
	}

	IEnumerator start() {
		GameManager.Instance.CreateFadeOut (2);

		yield return new WaitForSeconds (2);

		DPLoadScreen.Instance.LoadLevel ("FaseBase", false, "LoadScreen");
	}

	public void EndGame() {
		cg.interactable = false;
		StartCoroutine (end ());
	}

	IEnumerator end() {
		GameManager.Instance.CreateFadeOut (2);

		yield return new WaitForSeconds (2);

		Application.Quit ();
	}
}
