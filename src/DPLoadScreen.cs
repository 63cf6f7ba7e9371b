using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Kept across loads: LoadLevel shows the loading scene, then loads the level.
/// </summary>
public class DPLoadScreen : MonoBehaviour {
	public static DPLoadScreen Instance { get; private set; }

	void Awake () {
		Instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void LoadLevel (string level, bool additive, string loadScreen) {
		StartCoroutine (load (level, additive, loadScreen));
	}

	IEnumerator load (string level, bool additive, string loadScreen) {
		// The loading scene is shown once loaded, then the level replaces it.
		yield return SceneManager.LoadSceneAsync (loadScreen);

		SceneManager.LoadScene (level, additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
	}
}
