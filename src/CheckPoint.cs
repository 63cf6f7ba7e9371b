using UnityEngine;

/// <summary>
/// The checkpoint's own script: CheckPointPlayer switches it on and off through SendMessage,
/// and its art plays the state that shows it.
/// </summary>
public class CheckPoint : MonoBehaviour {

	Animator anim;

	void Awake () {
		anim = GetComponentInChildren<Animator> ();
	}

	void AtivaCheckPoint () {
		anim.Play ("ativo");
	}

	void DesativaCheckPoint () {
		anim.Play ("desativo");
	}
}
