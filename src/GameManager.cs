using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The scene's services: sounds through its DPSfxManager, fades and flashes on a full-screen
/// Image, camera shake and black-and-white mix, and the dialog of its MessageMenu.
/// </summary>
public class GameManager : MonoBehaviour {
	public static GameManager Instance { get; private set; }

	public AudioClip[] Sounds;

	/* The full-screen UI Image of the fades and flashes */
	public Image FadeImage;

	/* The camera effect's Material, holder of "_BWMix" */
	public Material CameraEffectMaterial;

	DPSfxManager sfx;
	MessageMenu message;

	void Awake () {
		Instance = this;
	}

	void Start () {
		sfx = FindObjectOfType<DPSfxManager> ();
		message = FindObjectOfType<MessageMenu> ();
	}

	public void SoundPlay (int n) {
		sfx.Play (Sounds [n]);
	}

	public void CreateFadeOut (float t) {
		StartCoroutine (fade (new Color (0, 0, 0, 0), Color.black, t));
	}

	public void CreateFadeImageInOut (float t) {
		StartCoroutine (fadeInOut (t));
	}

	public void CreateScreenFlash (float t, Color c) {
		StartCoroutine (fade (c, new Color (c.r, c.g, c.b, 0), t));
	}

	IEnumerator fadeInOut (float t) {
		// Half the time to black, half back to clear.
		yield return StartCoroutine (fade (new Color (0, 0, 0, 0), Color.black, t / 2f));
		yield return StartCoroutine (fade (Color.black, new Color (0, 0, 0, 0), t / 2f));
	}

	IEnumerator fade (Color c1, Color c2, float tm) {
		float t = 0;
		while (t < tm) {
			FadeImage.color = Color.Lerp (c1, c2, t / tm);
			yield return null;
			t += Time.deltaTime;
		}
		FadeImage.color = c2;
	}

	public void CreateCamShake2 (float angle, float force, float time) {
		Camera.main.SendMessage ("DoShakeCamera2", new float[] { angle, force, time });
	}

	public void SetCameraBWMix (float from, float to) {
		StartCoroutine (bwMix (from, to));
	}

	IEnumerator bwMix (float from, float to) {
		float t = 0;
		float tm = 1;
		while (t < tm) {
			CameraEffectMaterial.SetFloat ("_BWMix", Mathf.Lerp (from, to, t / tm));
			yield return null;
			t += Time.deltaTime;
		}
		CameraEffectMaterial.SetFloat ("_BWMix", to);
	}

	public void ShowDialog (string name, string text, Sprite avatar, MessageMenu.MessageEvent startEvent, MessageMenu.MessageEvent endEvent) {
		message.ShowMessageWindow (name, text, avatar, startEvent, endEvent);
	}

	public void HideDialog () {
		message.HideMessageWindow ();
	}
}
