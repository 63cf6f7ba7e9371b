/*
 * Measures each jump. The jump event records the start time and position, FixedUpdate tracks the
 * highest y reached, and the next landing writes air time, peak height and horizontal distance
 * into a label that OnGUI draws.
 */
using UnityEngine;

public class PlayerMetricsCalc : MonoBehaviour {
	PlatformController pc;
	PlayerPaint pp;

	Vector3 lastPos = Vector3.zero;

	/// <summary>
	/// Static, so every instance shares and draws the same last result.
	/// </summary>
	static string status = string.Empty;

	bool pulou;
	float jumpTimer;
	float startH;
	float startX;
	float currentH;
	float maxH;

	bool inverteuVel;

	void Start () {
		pc = GetComponent<PlatformController>();
		pc.OnJumpAction += delegate() {
			jumpTimer = Time.time;
			startH = transform.position.y;
			currentH = transform.position.y;
			startX = transform.position.x;
			maxH = transform.position.y;
			inverteuVel = false;
			pulou = true;
		};
		pc.OnHitGround += delegate() {
			if (!pulou)
				return;
			pulou = false;
			status = "Tempo de queda: " + (Time.time - jumpTimer) + 
				"\nAltura Maxima:" + (maxH - startH) +
				"\nDistancia do pulo:" + (transform.position.x - startX);
			
		};


		lastPos = transform.position;
	}

	void FixedUpdate ()
	{
		var dif = transform.position - lastPos;
		lastPos = transform.position;

		currentH = transform.position.y;

		if (currentH > maxH) {
			maxH = currentH;
		}
	}


	void OnGUI () {
		GUILayout.Label ("Status: " + status);
	}
}
