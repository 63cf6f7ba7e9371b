/*
 * Drives a camera rig from FixedUpdate in one of two modes. Follow smooths toward the target plus
 * Offset, clamps to world limits and rounds to whole units. Grid slides the rig at a fixed speed
 * to the centre of the grid cell holding the target. Start sizes the rig's DPEntity hitbox to a
 * share of the camera view, and Update uses that hitbox to detect overlap with CameraBounds
 * entities, copying the limits of each newly touched one. Limits can also arrive through a
 * broadcast Rect or the cameraBounds property.
 */
using UnityEngine;

[AddComponentMenu("DP2/Camera Follow Target Top Down")]
public class CameraFollowTargetTopDown : MonoBehaviour {
    private int LookAheadDistance = 0;

    /// <summary>
    /// Follow -> segue o jogador
    /// Grid -> Movimento em blocos (estilo titan souls)
    /// </summary>
    public CameraMode mode;
    public Transform target;
    private DPEntity dpe;    
    
    private float offsetZ;
    /// <summary>
    /// offset que a camera anda em direcao do alvo.  So serve para criar um efeito
    /// de camera mais agradavel no controle
    /// </summary>
    private Vector3 lookAheadPos;
    private Vector3 currentVelocity;
    private Vector3 lastTargetPosition;
    private DPEntity lastBound;
    public Vector2 Offset = new Vector2(0, 0); //Fazer a camera se mover para uma posicao centralizada
    #region SpeedParameters
    [Header("Parametros da Velocidade")]
    public float ReturnSpeed = 1;
    public float SlowFactor = .1f;
    #endregion
    [Header("Porcentagem da tela para ser a hitbox")]
    public float hitBoxPercX = .3f;
    public float hitBoxPercY = .5f;

    private Vector3 _camMin = Vector3.zero;
    private Vector3 _camMax = Vector3.zero;
    [Range(0.01f,0.9f)]
    public float ToleranceRegion = .2f;

    #region GridParameters
    public int GridSizeX = 160;
    public int GridSizeY = 90;
    public float GridCamSpeed = 100;
    /// <summary>
    /// Type name passed to DPEntity.Collide in Update to find the bounds regions the rig overlaps.
    /// </summary>
    private string CameraBoundsType = "CameraBounds";
    #endregion

    public CameraBounds camBounds;

    /// <summary>
    /// Setting this applies the new limits at once instead of waiting for Update's overlap check.
    /// </summary>
    public CameraBounds cameraBounds
    {
        get { return camBounds; }
        set { 
            camBounds = value;
            SetCameraBoundsRect(camBounds);
        }
    }

    [Header("Configuracao inicial dos bounds")]
    public bool limitBounds = true;
    public float MinX;
    public float MinY;
	public float MaxX = 2048;
    public float MaxY = 1024;

    [HideInInspector]
    public float cameraScale = 4f;

    private Vector3 _min = Vector3.zero;
    private Vector3 _max = Vector3.zero;
    private Camera cam;

    private Vector3 ScreenSize = new Vector3(1280f, 720f, 0);

    void SetCameraTarget(Transform target)
    {
        // Replaces the followed Transform; FixedUpdate does nothing while it is null.
        this.target = target;
    }

    void SetCameraFollowRate(float target)
    {
    }

    // Use this for initialization
    void Awake() {
        Messenger.AddListener<Transform>("SetCameraTarget", SetCameraTarget);
        Messenger.AddListener<float>("SetCameraFollowRate", SetCameraFollowRate);
        Messenger.AddListener<Rect>("SetCameraBoundsRect", SetCameraBoundsRect);
        // DPEntity must sit on the same object, because Start and Update call it without a null
        // check; the camera is the first one found among the children.
        dpe = GetComponent<DPEntity>();
        //Pega a camera
        cam = GetComponentInChildren<Camera>();
    }

    void Start()
    {
        //Pegar a altura
        int height = Mathf.CeilToInt(cam.orthographicSize * 2);
        //pegar a altura * o aspect ratio para descobrir a largura
        int width = Mathf.CeilToInt(height * cam.aspect);
        //Aplica a porcentagem
        height = Mathf.CeilToInt(hitBoxPercY * height);
        // E.g. orthographicSize 90 gives a view 180 high, and hitBoxPercY .5 makes the hitbox 90
        // high with 45 as its last argument; each step rounds up.
        width = Mathf.CeilToInt(hitBoxPercX * width);

        //Criar a hitbox da camera
        dpe.SetHitbox(
            width,
            height,
            width / 2,
            height / 2
            );

        //Termina de inicalizar as variaveis
        if (target != null)
            lastTargetPosition = new Vector3(target.position.x + Offset.x, target.position.y + Offset.y, transform.position.z);
        // Depth comes from the rig's own z in ChaseCam, so no extra depth offset is added.
        offsetZ = 0;
    }

    void ChaseCam() {
        Vector3 aheadTargetPos = new Vector3(target.position.x + Offset.x, target.position.y + Offset.y, transform.position.z);
        var newPos = aheadTargetPos;

        lookAheadPos = Vector3.MoveTowards(lookAheadPos, Vector3.zero, Time.deltaTime*ReturnSpeed);
        lastTargetPosition = newPos;

        Vector3 destination = newPos + lookAheadPos + Vector3.forward * offsetZ;

        // smoothly damp towards the destination position
        newPos = Vector3.SmoothDamp(transform.position, destination, ref currentVelocity, SlowFactor);

        if (limitBounds)
        {
            // Clamping happens before rounding, so the final whole-number position can sit up to
            // half a unit past a fractional limit.
            LimitBounds(ref newPos);
        }

        //Pixel Perfect
        newPos.x = Mathf.RoundToInt(newPos.x);
        newPos.y = Mathf.RoundToInt(newPos.y);

        transform.position = newPos;
    }

    void FixedUpdate()
    {
        if (target != null)
        {
            // Runs on the physics step; Time.deltaTime inside FixedUpdate returns the fixed step,
            // so both modes advance once per physics tick.
            switch (mode)
            {
                case CameraMode.Follow:
                    ChaseCam();
                    break;
                case CameraMode.Grid:
                    GridCamera();
                    break;
            }
        }
    }

    void GridCamera()
    {
        // Rounded-down division snaps to the cell's lower-left corner; e.g. x = 250 with GridSizeX 160
        // gives 160. Negative positions round down too, so -10 lands in cell -160.
        int GridPosX = Mathf.FloorToInt(Mathf.RoundToInt(target.position.x + Offset.x) / (float)GridSizeX) * GridSizeX;
        int GridPosY = Mathf.FloorToInt(Mathf.RoundToInt(target.position.y + Offset.y) / (float)GridSizeY) * GridSizeY;

        Vector3 cameraPos = new Vector3(GridPosX, GridPosY, transform.position.z);

        // Integer halves of the cell size: e.g. target x 250 in 160-wide cells aims at 160 + 80 =
        // 240; odd sizes lose the half unit.
        Vector3 camCenter = cameraPos + new Vector3(GridSizeX / 2, GridSizeY / 2, 0);

        // Moves at most GridCamSpeed units per second, so a cell change plays as a constant-speed
        // slide rather than a cut.
        Vector3 newPos = Vector3.MoveTowards(transform.position, camCenter, GridCamSpeed * Time.deltaTime);

        newPos.x = Mathf.Round(newPos.x);
        newPos.y = Mathf.Round(newPos.y);

        transform.position = newPos;

        Debug.DrawLine(camCenter - 32 * Vector3.right, camCenter + 32 * Vector3.right, Color.red);
        Debug.DrawLine(camCenter - 32 * Vector3.up, camCenter + 32 * Vector3.up, Color.red);

        Debug.DrawLine(cameraPos, cameraPos + Vector3.up * GridSizeY, Color.blue);
        Debug.DrawLine(cameraPos + GridSizeX * Vector3.right, cameraPos + GridSizeX * Vector3.right + Vector3.up * GridSizeY, Color.blue);
        Debug.DrawLine(cameraPos, cameraPos + GridSizeX * Vector3.right, Color.blue);
        Debug.DrawLine(cameraPos + Vector3.up * GridSizeY, cameraPos + GridSizeX * Vector3.right + Vector3.up * GridSizeY, Color.blue);
    }
    void Update()
    {
        // Tests the rig's hitbox at its own coordinates; lastBound stops the same region being
        // re-applied each frame, and when no region overlaps, the previous limits stay.
        DPEntity bound = dpe.Collide(CameraBoundsType, dpe.x, dpe.y);
        //Senao estava inicializado eu vou setar o primeiro
        if (bound != null && bound != lastBound)
        {
            CameraBounds cb = bound.GetComponent<CameraBounds>();
            SetCameraBoundsRect(cb);
            lastBound = bound;
        }  
    }


    static void DebugPos(Vector3 camPos)
    {
        Debug.DrawLine(camPos + new Vector3(-10, 0, 0), camPos + new Vector3(10, 0, 0), Color.cyan);
        Debug.DrawLine(camPos + new Vector3(0, -10, 0), camPos + new Vector3(0, 10, 0), Color.cyan);
    }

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
        // Full view height is twice orthographicSize and the width is that times the aspect,
        // rounded up; e.g. size 90 at aspect 2 gives 180 by 360.
        float camSizeY = cam.orthographicSize * 2;
        float camSizeX  = Mathf.Ceil(camSizeY * cam.aspect);

        // LookAheadDistance widens only the horizontal margin, pushing the clamped centre further
        // from the X limits.
        Vector3 BottomLeftBorder=new Vector3(-camSizeX / 2-LookAheadDistance, -camSizeY / 2, 0);
        Vector3 TopRightBorder  =new Vector3(+camSizeX / 2+LookAheadDistance, +camSizeY / 2, 0);
        
        Vector3 _camMin = camPos+BottomLeftBorder;
        Vector3 _camMax = camPos+TopRightBorder;

        //Min
        if (_camMin.y < MinY)
        {
            // The else pairing lets the minimum win on each axis when the limits are narrower than
            // the view; e.g. MinY 0 and camPos.y 50 with height 180 gives 90.
            camPos.y = MinY + camSizeY / 2;
        }else
        //Max
        if (_camMax.y > MaxY)
        {
            camPos.y = MaxY - camSizeY / 2;
        }

        //Min
        if (_camMin.x < MinX)
        {
            camPos.x = MinX + camSizeX / 2+LookAheadDistance;
        }else
        //Max
        if (_camMax.x > MaxX)
        {
            camPos.x = MaxX - camSizeX / 2-LookAheadDistance;
        }
    }

    /// <summary>
    /// Debuga a area que limita a camera
    /// </summary>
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
    }

    void OnDrawGizmos()
    {
        // Draws the limits as Scene view gizmos, including when not playing.
        Vector3 bottomLeft = new Vector3(MinX, MinY, 0);

        Vector3 bottomRight = new Vector3(MaxX, MinY, 0);
        Vector3 topRight = new Vector3(MaxX, MaxY, 0);
        Vector3 topLeft = new Vector3(MinX, MaxY, 0);

        Gizmos.color = Color.magenta;

        Gizmos.DrawLine(bottomLeft, bottomRight);
        Gizmos.DrawLine(bottomRight, topRight);
        Gizmos.DrawLine(topRight, topLeft);
        Gizmos.DrawLine(topLeft, bottomLeft);
    }

    void DebugCloseRegion()
    {
        // Box around the rig spanning ToleranceRegion of the half-view on each side; with the
        // defaults 1280, 4 and .2 that is about 64 units either way along x, written into the
        // shared _camMin/_camMax fields.
        _camMin.x = transform.position.x - ToleranceRegion * ScreenSize.x / cameraScale;
        _camMin.y = transform.position.y - ToleranceRegion * ScreenSize.y / cameraScale;

        _camMax.x = transform.position.x + ToleranceRegion * ScreenSize.x / cameraScale;
        _camMax.y = transform.position.y + ToleranceRegion * ScreenSize.y / cameraScale;

        Vector3 bottomLeft = new Vector3(_camMin.x, _camMin.y, 0);
        Vector3 bottomRight = new Vector3(_camMax.x, _camMin.y, 0);
        Vector3 topRight = new Vector3(_camMax.x, _camMax.y, 0);
        Vector3 topLeft = new Vector3(_camMin.x, _camMax.y, 0);
        
        Debug.DrawLine(bottomLeft, bottomRight, Color.cyan);
        Debug.DrawLine(bottomRight, topRight, Color.cyan);
        Debug.DrawLine(topRight, topLeft, Color.cyan);
        Debug.DrawLine(topLeft, bottomLeft, Color.cyan);

    }
}
