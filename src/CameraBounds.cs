/*
 * Defines a world-space rectangle from this object's position, Width wide and Height tall, and
 * tags its DPEntity as "CameraBounds" so collision lookups can find it. Start fixes the corners
 * into MinX through MaxY, while OnDrawGizmos recomputes them live to draw a magenta outline.
 */
using UnityEngine;

[RequireComponent (typeof (DPEntity))]
public class CameraBounds : MonoBehaviour {
	[HideInInspector]
	public float MaxX = 2048;
	[HideInInspector]
	public float MaxY = 1024;
	[HideInInspector]
	public float MinX;
	[HideInInspector]
	public float MinY;

	public int Width=640;
	public int Height=180;

	private DPEntity dpe;
	// Use this for initialization
	void Start () {
		dpe =  GetComponent<DPEntity> ();
		dpe.type = "CameraBounds";

		MinX=transform.position.x;
		MinY=transform.position.y;
		// With the defaults, a position of (100, 50) gives MaxX 740 and MaxY 230.
		MaxX=transform.position.x+Width;
		MaxY=transform.position.y+Height;
	}

	void OnDrawGizmos() {
		float minX=transform.position.x;
		float minY=transform.position.y;
		float maxX=transform.position.x+Width;
		float maxY=transform.position.y+Height;
		Vector3 a = new Vector3(minX, minY, 0);
		Vector3 b = new Vector3(maxX, minY, 0);
		Vector3 c = new Vector3(maxX, maxY, 0);
		Vector3 d = new Vector3(minX, maxY, 0);
		
		Gizmos.color = Color.magenta;
		Gizmos.DrawLine (a, b);
		Gizmos.DrawLine (b, c);
		Gizmos.DrawLine (c, d);
		Gizmos.DrawLine (d, a);
	}
}
