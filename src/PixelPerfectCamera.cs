/*
 * When the camera is orthographic, Awake sets its size from the ratio of the screen size to
 * nativeResolution.
 */
using UnityEngine;

public class PixelPerfectCamera : MonoBehaviour {
    public bool Vertical = true;

    private Camera cam;
    public float pixelToUnits = 1f;
    public float scale = 1f;

    public Vector2 nativeResolution = new Vector2(320, 240);

    void Awake()
    {
        cam = GetComponent<Camera>();

        if (cam.orthographic)
        {
            if (Vertical)
            {
                // Float division, because nativeResolution.y is a float. For example, a 720-pixel
                // screen gives scale 3, pixelToUnits 3 and orthographicSize 360 / 3 = 120.
                scale = Screen.height / nativeResolution.y;
                pixelToUnits *= scale;
                cam.orthographicSize = (Screen.height / 2.0f) / pixelToUnits;
            }
            else
            {
                scale = Screen.width / nativeResolution.x;
                pixelToUnits *= scale;
                cam.orthographicSize = (Screen.height / 2.0f) / pixelToUnits;
            }
        }
    }
}
