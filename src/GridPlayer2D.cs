/*
 * Each frame, a Fire1 press raycasts from the mouse through the main camera and asks for a path to
 * the hit point; Move runs while Path is non-empty.
 */
using UnityEngine;

public class GridPlayer2D : Pathfinding2D {

	void Update () {
		
		this.FindPath();	//<- This calculates the path
		
		if (Path.Count > 0) {
			this.Move();	//<- This executes the movement
		}
		
	}

	void FindPath() {
		if (Input.GetButtonDown("Fire1")) {
			Ray mouseWorldPosition = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			RaycastHit hit;
			if (Physics.Raycast(mouseWorldPosition, out hit, Mathf.Infinity)) {
				FindPath(this.transform.position, hit.point);
			}
		}
	}
	
}
