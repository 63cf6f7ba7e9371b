/*
 * Moves an orthographic camera for zoom and shake effects. ZoomTo animates the visible height over
 * time, and calls made during a zoom wait their turn. The two shake methods share shakeParams and
 * each stops the other before starting, so only one shake runs at a time. Update pulls the
 * camera's local x and y back toward zero every frame while a shake adds random offsets.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class CamShake : MonoBehaviour {

	private Camera cam;
	private bool isZooming;
	private float newheight;
	private float zoomTime = 0.5f;

	private Vector3 shakeOffset = new Vector3 (0, 0, 0);
	private Vector3 shakeOffset2 = new Vector3 (0, 0, 0);

	private float[] shakeParams = new float[3];

	void Awake() {
		cam = GetComponent<Camera> ();
	}

	void Update () {
		// Moves back at 150 units per second, keeping z.
		Vector3 dest = Vector3.MoveTowards (transform.localPosition, new Vector3 (0, 0, transform.localPosition.z), 150f * Time.deltaTime);
		transform.localPosition = dest;
	}

	/// <summary>
	/// param[0] is the full visible height in world units and param[1] is the duration in seconds.
	/// </summary>
	public void ZoomTo(float[] param) {
		newheight = param [0];
		zoomTime = param [1];
		StartCoroutine ("zoom");
	}
	IEnumerator zoom() {
		// A waiting zoom reads newheight only once the earlier zoom ends, so queued zooms use the
		// most recent values.
		while (isZooming) {
			yield return null;
		}
		isZooming = true;

		float t = 0;
		float startHeight = cam.orthographicSize * 2;
		float endHeight = newheight;
		// If zoomTime is zero or less the loop is skipped and the final height is applied at once.
		while (t < zoomTime) {
			float perc = t / zoomTime;
			float height = Mathf.Lerp (startHeight, endHeight, perc);
			height = Mathf.Round (height);
			UpdateSize (height);

			yield return null;
			t += Time.deltaTime;
		}
		UpdateSize (endHeight);

		isZooming = false;
	}
	void UpdateSize(float newsize) {
		float sizeMultiplier = 1f;
		float heightTeorico = Screen.height / newsize;
		sizeMultiplier *= heightTeorico;

		// This works out to newsize / 2, so a height of 600 gives an orthographicSize of 300.
		cam.orthographicSize = (Screen.height / 2f) / sizeMultiplier;
	}

	/// <summary>
	/// angForca holds the direction in degrees, the force, and the duration in seconds.
	/// </summary>
	public void DoShakeCamera(float[] angForca){
		shakeParams [0] = angForca [0];		
		shakeParams [1] = angForca [1];		
		shakeParams [2] = angForca [2];		
		StopCoroutine ("DoShake");
		StopCoroutine ("DoShake2");
		StartCoroutine ("DoShake");
	}

	public void DoShakeCamera2(float[] angForca){
		shakeParams [0] = angForca [0];		
		shakeParams [1] = angForca [1];		
		shakeParams [2] = angForca [2];		
		StopCoroutine ("DoShake2");
		StopCoroutine ("DoShake");
		StartCoroutine ("DoShake2");
	}

	IEnumerator DoShake() {
		shakeOffset = Vector3.zero;
		float dir = shakeParams [0];	
		float force = shakeParams [1];
		float duration = shakeParams [2];
		float cos = Mathf.Cos(dir * Mathf.Deg2Rad);
		float sin = Mathf.Sin(dir * Mathf.Deg2Rad);

		Vector3 dest = new Vector3 (0, 0, 0);
		dest.x = cos;
		dest.y = sin;
		float time = 0f;
		float timer = duration;
		while (time < timer){
			time += Time.deltaTime;

			// Each frame picks a random point on the line through the origin along dir. With dir
			// 90 and force 10, y lands between -10 and 10 after rounding.
			shakeOffset = Vector3.Lerp(-dest, dest, UnityEngine.Random.value);
			shakeOffset.x = Mathf.Round (shakeOffset.x * force);
			shakeOffset.y = Mathf.Round (shakeOffset.y * force);
			transform.localPosition += shakeOffset;

			yield return null;
		}

		// Snaps x and y back to zero and keeps z.
		transform.localPosition = new Vector3 (0, 0, transform.localPosition.z);		
	}
	IEnumerator DoShake2() {
		shakeOffset = Vector3.zero;
		shakeOffset2 = Vector3.zero;
		float dir = shakeParams [0];	
		float force = shakeParams [1];
		float duration = shakeParams [2];
		float cos = Mathf.Cos(dir * Mathf.Deg2Rad);
		float sin = Mathf.Sin(dir * Mathf.Deg2Rad);

		Vector3 dest = new Vector3 (0, 0, 0);
		Vector3 dest2 = new Vector3 (0, 0, 0);
		dest.x = cos;
		dest.y = sin;
		dest2.x = sin;
		dest2.y = cos;
		float time = 0f;
		float timer = duration;
		while (time < timer){
			time += Time.deltaTime;

			shakeOffset = Vector3.Lerp(-dest, dest, UnityEngine.Random.value);
			shakeOffset2 = Vector3.Lerp(-dest2, dest2, UnityEngine.Random.value);
			shakeOffset = Vector3.Lerp(shakeOffset, shakeOffset2, 0f);
			shakeOffset.x = Mathf.Round (shakeOffset.x * force);
			shakeOffset.y = Mathf.Round (shakeOffset.y * force);
			transform.localPosition += shakeOffset;

			yield return null;
		}

		transform.localPosition = new Vector3 (0, 0, transform.localPosition.z);		
	}
}
