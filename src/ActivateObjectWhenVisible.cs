using UnityEngine;

/// <summary>
/// IsAlive while the object's position lies inside the main camera's orthographic view.
/// </summary>
public class ActivateObjectWhenVisible : MonoBehaviour {

	public bool IsAlive {
		get {
			Camera cam = Camera.main;
			Vector3 d = transform.position - cam.transform.position;
			float h = cam.orthographicSize;
			return Mathf.Abs (d.x) <= h * cam.aspect && Mathf.Abs (d.y) <= h;
		}
	}
}
