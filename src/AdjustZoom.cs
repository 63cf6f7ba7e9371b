using UnityEngine;

public class AdjustZoom : MonoBehaviour {

	//altura da tela usada pelo jogo, a que o dev pretende usar
	public float UsedScreenHeight = 720f;

	//o valor para centrarizar a imagen na screen
	[Range(1,2)]
	public int ZoomValue = 2;

    //should the player be able to controll it?
    public bool PlayerControlsZoom = true;


    bool zoom = true;
	
	void Awake () {
        // Other scripts can lock the player's zoom control or force the zoom through these
        // messages.
        Messenger.AddListener<bool>("CameraZoomPlayerControls", CameraZoomPlayerControls);
        Messenger.AddListener<bool>("CameraZoomSet", CameraZoomSet);
    }

	void Start () {
		// orthographicSize is half the visible height in world units. With 720 and ZoomValue 2
		// that is 180 zoomed in and 360 zoomed out.
		GetComponent<Camera> ().orthographicSize = UsedScreenHeight / ( 2 * ZoomValue);
	}

    private void CameraZoomPlayerControls(bool val)
    {
        PlayerControlsZoom = val;
    }

    private void CameraZoomSet(bool val)
    {
        zoom = val;
    }

    // Update is called once per frame
    void Update () {

        float zoomInput = cInput.GetAxis("Zoom");
        bool zoomButton = cInput.GetKeyDown("Zoom Button");

        if (PlayerControlsZoom)
        {
            //player wants to zoom in
            if (zoomInput > 0)
                zoom = true;
            //player wants to zoom out
            else if (zoomInput < 0)
                zoom = false;
            else if (zoomButton)
                zoom = !zoom;
        }

		float zoomTrue = UsedScreenHeight / ( 2 * ZoomValue);
		float zoomFalse = UsedScreenHeight / 2;

        if (zoom)
        {
            // Each frame closes 10% of the gap, so the speed depends on frame rate. Snapping
            // within 1 unit ends the approach.
            GetComponent<Camera>().orthographicSize = Mathf.Lerp(GetComponent<Camera>().orthographicSize, zoomTrue, 0.1f);
            if (GetComponent<Camera>().orthographicSize < zoomTrue + 1f)
                GetComponent<Camera>().orthographicSize = zoomTrue;
        }
        else
        { 
            GetComponent<Camera>().orthographicSize = Mathf.Lerp(GetComponent<Camera>().orthographicSize, zoomFalse, 0.1f);
            if (GetComponent<Camera>().orthographicSize > zoomFalse - 1f)
                GetComponent<Camera>().orthographicSize = zoomFalse;
        }


    }
}
