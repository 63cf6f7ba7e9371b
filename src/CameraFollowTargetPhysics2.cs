/*
 * Moves this rig each LateUpdate so it trails a target Transform with smooth damping, then
 * optionally clamps it so the child camera's view stays inside a rectangle of world limits. Awake
 * finds the child camera, relates screen pixels to its orthographic size and records the depth gap
 * to the target. LateUpdate refreshes that relation when the resolution changes, then chases the
 * target. Limits come from the Min/Max fields, a broadcast Rect, or an assigned CameraBounds that
 * overrides them on every clamp.
 */
using UnityEngine;

[AddComponentMenu("DP2/Camera Follow Target Physics2")]
public class CameraFollowTargetPhysics2 : MonoBehaviour {
    public Transform target;

    public float ReturnSpeed = 0.5f;
    public float SlowFactor = 0.3f;

    public Vector2 Offset = new Vector2(0, 0);

    /// <summary>
    /// Depth gap between rig and target, taken in Awake and added back each frame so the rig keeps
    /// that distance along z.
    /// </summary>
    private float offsetZ;
    private Vector3 lastTargetPosition;
    private Vector3 currentVelocity;
    private Vector3 lookAheadPos;
    private Camera cam;
    private Transform camOffset;

    public bool limitBounds = true;
    public float MinX;
    public float MinY;

    public CameraBounds camBounds;

	public float MaxX = 2048;
    public float MaxY = 1024;

    private float cameraScale = 4f;

    private Vector3 ScreenSize = new Vector3(1280f, 720f, 0);

    void SetCameraTarget(Transform target)
    {
    }

    void SetCameraFollowRate(float target)
    {
    }

    // Use this for initialization
    void Awake() {
        Messenger.AddListener<Transform>("SetCameraTarget", SetCameraTarget);
        Messenger.AddListener<float>("SetCameraFollowRate", SetCameraFollowRate);
        Messenger.AddListener<Rect>("SetCameraBoundsRect", SetCameraBoundsRect);

        camOffset = transform.Find("CameraOffset");
        cam = transform.Find("CameraOffset/Main Camera").GetComponent<Camera>();
        ScreenSize = new Vector3(Screen.width,Screen.height,0);
        // Pixels per world unit vertically; e.g. a 720-pixel screen with orthographicSize 180
        // gives 4, so ScreenSize/cameraScale is the half-view (320, 180).
        cameraScale = Screen.height / cam.orthographicSize;

        // target must already be assigned here, since its position is read before any null check.
        lastTargetPosition = target.position;
        offsetZ = (transform.position - target.position).z;
    }
    
    void ChaseCam() {
 
		Vector3 aheadTargetPos = new Vector3(target.position.x + Offset.x, target.position.y + Offset.y, target.position.z);
        var newPos = aheadTargetPos;

        // Eases the look-ahead offset back toward zero by at most ReturnSpeed units per second.
        lookAheadPos = Vector3.MoveTowards(lookAheadPos, Vector3.zero, Time.deltaTime*ReturnSpeed);
        lastTargetPosition = newPos;

        Vector3 destination = newPos + lookAheadPos + Vector3.forward * offsetZ;

        // smoothly damp towards the destination position
        newPos = Vector3.SmoothDamp(transform.position, destination, ref currentVelocity, SlowFactor);

        if (limitBounds)
        {
            LimitBounds(ref newPos);
        }

        transform.position = newPos;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (Screen.width != ScreenSize.x || Screen.height != ScreenSize.y)
        {
            ScreenSize.x = Screen.width;
            ScreenSize.y = Screen.height;
            cameraScale = Screen.height / cam.orthographicSize;
        }
        if (target != null)
        {
            ChaseCam();
            DebugView();
        }
    }


    static void DebugPos(Vector3 camPos)
    {
        Debug.DrawLine(camPos + new Vector3(-10, 0, 0), camPos + new Vector3(10, 0, 0), Color.cyan);
        Debug.DrawLine(camPos + new Vector3(0, -10, 0), camPos + new Vector3(0, 10, 0), Color.cyan);
    }

    /// <summary>
    /// Reads the Rect's width and height as the maximum X and Y coordinates, not as sizes added to
    /// x and y.
    /// </summary>
    public void SetCameraBoundsRect(Rect bounds)
    {
        MinX = bounds.x;
        MinY = bounds.y;
        MaxX = bounds.width;
        MaxY = bounds.height;
    }
    public void SetCameraBoundsRect(CameraBounds bounds)
    {
        MinX = bounds.MinX;
        MinY = bounds.MinY;
        MaxX = bounds.MaxX;
        MaxY = bounds.MaxY;
    }

    void LimitBounds(ref Vector3 camPos)
    {
        // An assigned CameraBounds replaces the limits on each call, so values from the Rect
        // message or the Inspector only hold while camBounds is null.
        if (camBounds != null)
        {
            SetCameraBoundsRect(camBounds);
        }
        // Half the visible area in world units around camPos; the clamp shifts camPos so an edge
        // sits on its limit, e.g. MinY 0 and camPos.y 100 with half-height 180 moves camPos.y to
        // 180.
        Vector3 _camMin = camPos - ScreenSize / cameraScale;
        Vector3 _camMax = camPos + ScreenSize / cameraScale;


        if (_camMin.y < MinY)
        {
            camPos.y = MinY + ScreenSize.y/cameraScale;
        }
        if (_camMin.x < MinX)
        {
            camPos.x = MinX + ScreenSize.x/cameraScale;
        }
        // Max checks run after the min checks, so when the limits are narrower than the view the
        // top and right edges win.
        if (_camMax.y > MaxY)
        {
            camPos.y = MaxY - ScreenSize.y/cameraScale;
        }
        if (_camMax.x > MaxX)
        {
            camPos.x = MaxX - ScreenSize.x/cameraScale;
        }
    }

    void DebugView()
    {
        Vector3 bottomLeft = new Vector3(MinX, MinY, 0);

        Vector3 bottomRight = new Vector3(MaxX ,MinY, 0);
        Vector3 topRight = new Vector3(MaxX,MaxY, 0);
        Vector3 topLeft = new Vector3(MinX , MaxY, 0);

        Debug.DrawLine(bottomLeft, bottomRight, Color.magenta);
        Debug.DrawLine(bottomRight, topRight, Color.magenta);
        Debug.DrawLine(topRight, topLeft, Color.magenta);
        Debug.DrawLine(topLeft, bottomLeft, Color.magenta);
        
        bottomLeft = new Vector3(MinX - ScreenSize.x/ cameraScale, MinY - ScreenSize.y/cameraScale, 0);

        bottomRight = new Vector3(MaxX + ScreenSize.x/cameraScale, MinY - ScreenSize.y/cameraScale, 0);
        topRight = new Vector3(MaxX + ScreenSize.x/cameraScale, MaxY + ScreenSize.y/cameraScale, 0);
        topLeft = new Vector3(MinX - ScreenSize.x/cameraScale, MaxY + ScreenSize.y/cameraScale, 0);

    }
}
