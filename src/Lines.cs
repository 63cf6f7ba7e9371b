/*
 * Draws the player's current path every frame with a LineRenderer, reading Path from the object
 * tagged Player and raising each point one unit up.
 */
using UnityEngine;

public class Lines : MonoBehaviour {
	
	private LineRenderer lineRenderer;
	private GridPlayer2D playerScript;

	// Use this for initialization
	void Start () {
		lineRenderer = gameObject.GetComponent<LineRenderer> ();
		playerScript = GameObject.FindGameObjectWithTag ("Player").GetComponent<GridPlayer2D> ();
	}

	// Update is called once per frame
	void Update () {
		DrawPath ();
	}

	void DrawPath() {
		// An empty path sets zero vertices, so the previous line disappears.
		if (playerScript.Path.Count > 0) {
			lineRenderer.SetVertexCount(playerScript.Path.Count);
			for (int i = 0; i < playerScript.Path.Count; i++) {
				lineRenderer.SetPosition(i,playerScript.Path[i] + Vector3.up);	
			}
		} else {
			lineRenderer.SetVertexCount(0);
		}
	}
}
