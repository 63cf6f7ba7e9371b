using UnityEngine;

/// <summary>
/// Empty component; has no behaviour yet.
/// </summary>
public class MouseCursorPaint : MonoBehaviour {

    

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}
}
