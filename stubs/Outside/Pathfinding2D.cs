// Stand-in for Pathfinding2D, the grid path-finding asset GridPlayer2D derives from; written from its callers
// (src/GridPlayer2D.cs, src/Lines.cs): Path, FindPath(start, end), Move(). A plain stand-in: there is no
// obstacle map, so FindPath lays a straight walk along the grid, waypoints one grid unit apart in x and y
// (diagonal steps while both differ; z stays the start's) from start (excluded) to end (snapped to the grid
// from start). Move() walks the transform toward Path[0] at speed units per second and drops reached points.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Pathfinding2D : MonoBehaviour {
	public List<Vector3> Path = new List<Vector3>();
	public float speed = 10f;

	public void FindPath(Vector3 startPosition, Vector3 endPosition) {
		Path = new List<Vector3>();
		int nx = Mathf.RoundToInt(endPosition.x - startPosition.x);
		int ny = Mathf.RoundToInt(endPosition.y - startPosition.y);
		int steps = Math.Max(Math.Abs(nx), Math.Abs(ny));
		for (int i = 1; i <= steps; i++)
			Path.Add(startPosition + new Vector3(Math.Sign(nx) * Math.Min(i, Math.Abs(nx)), Math.Sign(ny) * Math.Min(i, Math.Abs(ny)), 0));
	}

	public void Move() {
		transform.position = Vector3.MoveTowards(transform.position, Path[0], speed * Time.deltaTime);
		if (transform.position == Path[0]) Path.RemoveAt(0);
	}
}
