using UnityEngine;

[AddComponentMenu("DP2/Camera Follow Target")]
public class CameraFollowTarget : MonoBehaviour {
	public int LookAheadDistance;
	
	//Target completo que ficara no centro da camera
	public Transform target;
	private Transform camOffset;

	private DPEntity dpe;
	private Vector3 _sx;
	private Vector3 _sy;
	private Vector3 _posx;
	private Vector3 _posy;
	private Vector3 _IrParaX;
	private Vector3 _IrParaY;
	//Controla a profundidade
	private float offsetZ;
	private Vector3 lookAheadPos;

	//Posicao com o levemente suavizado buscando o target
	private Vector3 currentVelocity;
	//Ultima posicao de Target
	private Vector3 lastTargetPosition;

	private DPEntity lastBound;

	public float MinX;
	public float MinY;
	public CameraBounds camBounds;
	private Camera cam;

	//Offset que a camera irá ter em relação ao target:
	public Vector2 Offset = new Vector2 (0f, 12f);

	[Header("Parametros da Velocidade")]
	public float ReturnSpeed = 1f;
	public float SlowFactor = 0.1f;

	//Definicao da area morta da camera:
	[Header("Porcentagem da tela para ser a hitbox")]
	public float hitBoxPercX = 0.30f;
	public float hitBoxPercY = 0.5f;

	//Os vetores _min _max nao estao mais sendo usados
	Vector3 _camMin=Vector3.zero;
	Vector3 _camMax=Vector3.zero;
	Vector3 _destino=Vector3.zero;

	string CameraBoundsType="CameraBounds";
	//Configurar bounds da camera pelo inspector:
	[Header("Configuracao inicial dos bounds")]
	public bool limitBounds = true;
	public float MaxX = 2048;
	public float MaxY = 1024;

	//Parametros pra tamanho da tela:
	[HideInInspector]
	public float cameraScale=4;
	private Vector3 _min=Vector3.zero;
	private Vector3 _max=Vector3.zero;
	private Vector3 ScreenSize = new Vector3 (1280, 720, 0);
	//Porcentagem da tela pra ser o espaco de corte
	[Range(0.01f, 0.9f)]
	public float ToleranceRegion = 0.2f;

	void SetCameraTarget(Transform target) {
		this.target=target;
	}

	/// <summary>
	/// Requires a child Camera, a DPEntity on this object and a target set in the inspector; target
	/// is read here with no null check.
	/// </summary>
	void Awake () {
		camOffset= transform.Find("CameraOffset");
		Messenger.AddListener<Rect> ("SetCameraBoundsRect", SetCameraBoundsRect);
		Messenger.AddListener<Transform> ("SetCameraTarget", SetCameraTarget);
		dpe = GetComponent<DPEntity> ();
		
		cam = GetComponentInChildren<Camera> ();

		//Definicao dos parametros da area:

		int height = Mathf.CeilToInt (2f * cam.orthographicSize);
		// The DPEntity hitbox is a fraction of the visible area, e.g. a 640x360 view with 0.30 and
		// 0.5 gives 192x180, anchored at its centre.
		int width = Mathf.CeilToInt (height * cam.aspect);
		height = Mathf.CeilToInt (hitBoxPercY * height);
		width = Mathf.CeilToInt (hitBoxPercX * width);
		dpe.SetHitbox (width, height, width / 2, height / 2);
		
		/*Definindo posicao do target e offset:*/
		lastTargetPosition = new Vector3(target.position.x+Offset.x, target.position.y+Offset.y, transform.position.z);
		// Depth gap to the target, reapplied every chase step so the camera keeps its starting Z
		// distance.
		offsetZ = (transform.position - target.position).z;
	}

	void ChaseCam() {

		//desejo para a qual a cam deveria se dirigir sem nenhuma outra consideração
		Vector3 aimPos = new Vector3(target.position.x+Offset.x, target.position.y+Offset.y, target.position.z);
		
		Vector3 aheadTargetPos = aimPos;
		Vector3 newPos; 

		//Alterando as variaveis de acordo com a necessidade
		lookAheadPos = Vector3.MoveTowards(lookAheadPos, Vector3.zero, Time.deltaTime*ReturnSpeed);
		lastTargetPosition = aimPos;
		//Agora mudando newPos com a looktargetpos no centro do centro da flecha
		newPos = aheadTargetPos + lookAheadPos + Vector3.forward * offsetZ;

		//Modifica posicao atual de newPos de acordo com a posição da camera
		newPos = Vector3.SmoothDamp (transform.position, newPos,ref currentVelocity,SlowFactor);
		
		//Enclausurar o mecanismo de ajuste as bordas cinza de ajuste da cam nessa camera:
		if (limitBounds)
			LimitBounds (ref newPos);

		//Tentando solucionar a falta de pixel perfect com data, modificar caso stao necessario
		newPos.x=Mathf.RoundToInt(newPos.x);
		newPos.y=Mathf.RoundToInt(newPos.y);
		
		//aplica no vetor correspondente a posição da camera descontando o Z
		transform.position = newPos;
	}

	/// <summary>
	/// Movement runs in FixedUpdate, at the physics rate rather than once per rendered frame.
	/// </summary>
	void FixedUpdate() {
		if (target != null) {
			ChaseCam ();
			return;
		}
	}

	void Update(){
		// Tests overlap at the entity's own position; bounds change only when a different zone is
		// entered, leaving a zone keeps the last bounds.
		DPEntity collision = dpe.Collide (CameraBoundsType, dpe.x, dpe.y);
		if (collision != null) {
			if (collision != lastBound) {
				CameraBounds cb = collision.GetComponent<CameraBounds> ();
				SetCameraBoundsRect (cb);
				lastBound = collision;
			}
		}
	}

	static void DebugPos(Vector3 camPos) {
		Debug.DrawLine (camPos+new Vector3(-10, 0, 0), camPos+new Vector3(10, 0, 0), Color.cyan);
		Debug.DrawLine (camPos+new Vector3(0, -10, 0), camPos+new Vector3(0, 10, 0), Color.cyan);
	}

	//SetCameraBounds
	public CameraBounds cameraBounds {
		get{ return camBounds; }
		set { camBounds=value; SetCameraBoundsRect(camBounds); }
	}

	/// <summary>
	/// Rect width and height are used directly as MaxX and MaxY, so callers must pass the far
	/// corner coordinates, not sizes.
	/// </summary>
	public void SetCameraBoundsRect(Rect bounds) {
		MinX=bounds.x;
		MinY=bounds.y;
		MaxX=bounds.width;
		MaxY=bounds.height;
	}

	public void SetCameraBoundsRect(CameraBounds bounds) {
		MinX=bounds.MinX;
		MinY=bounds.MinY;
		MaxX=bounds.MaxX;
		MaxY=bounds.MaxY;
	}
	void LimitBounds(ref Vector3 camPos) {
		// Width is rounded up so half the screen on each side matches the pixel-snapped view.
		float screenHeight = 2f * cam.orthographicSize;
		float screenWidth = Mathf.Ceil(screenHeight * cam.aspect);

		// Horizontal extents include LookAheadDistance, so the clamp keeps that much extra margin
		// from the left and right edges.
		Vector3 MinTranslate = new Vector3(-screenWidth / 2f-LookAheadDistance, -screenHeight / 2f, 0);
        Vector3 MaxTranslate = new Vector3(screenWidth / 2f+LookAheadDistance, screenHeight / 2f, 0);
        Vector3 cornerMax = camPos + MaxTranslate;
        Vector3 cornerMin = camPos + MinTranslate;


		// If the bounds are smaller than the view, the min edge wins because it is checked first.
		if (cornerMin.y < MinY) camPos.y = MinY + screenHeight / 2f;
        else if (cornerMax.y > MaxY) camPos.y = MaxY - screenHeight / 2f;
		
		if (cornerMin.x < MinX) camPos.x = MinX + screenWidth / 2f+LookAheadDistance;
        else if (cornerMax.x > MaxX) camPos.x = MaxX - screenWidth / 2f-LookAheadDistance;
	}

	void DebugView() {
		Vector3 a=new Vector3(MinX, MinY, 0);
		Vector3 b=new Vector3(MaxX, MinY, 0);
		Vector3 c=new Vector3(MaxX, MaxY, 0);
		Vector3 d=new Vector3(MinX, MaxY, 0);

		Debug.DrawLine (a,b, Color.magenta);
		Debug.DrawLine (b,c, Color.magenta);
		Debug.DrawLine (c,d, Color.magenta);
		Debug.DrawLine (d,a, Color.magenta);
	}

	void OnDrawGizmos() {
		Vector3 a = new Vector3(MinX, MinY, 0);
		Vector3 b = new Vector3(MaxX, MinY, 0);
		Vector3 c = new Vector3(MaxX, MaxY, 0);
		Vector3 d = new Vector3(MinX, MaxY, 0);
		
		Gizmos.color = Color.magenta;
		Gizmos.DrawLine (a, b);
		Gizmos.DrawLine (b, c);
		Gizmos.DrawLine (c, d);
		Gizmos.DrawLine (d, a);
	}
	
	void DebugCloseRegion() {
		// Draws a rectangle ToleranceRegion of the screen size in world units, e.g. 0.2*1280/4 =
		// 64 units either side.
		_camMin.x = transform.position.x-ToleranceRegion*ScreenSize.x/cameraScale;
		_camMin.y = transform.position.y-ToleranceRegion*ScreenSize.y/cameraScale;
		_camMax.x = transform.position.x+ToleranceRegion*ScreenSize.x/cameraScale;
		_camMax.y = transform.position.y+ToleranceRegion*ScreenSize.y/cameraScale;
		Vector3 a = new Vector3 (_camMin.x, _camMin.y, 0);
		Vector3 b = new Vector3 (_camMax.x, _camMin.y, 0);
		Vector3 c = new Vector3 (_camMax.x, _camMax.y, 0);
		Vector3 d = new Vector3 (_camMin.x, _camMax.y, 0);
		
		Debug.DrawLine (a,b, Color.cyan);
		Debug.DrawLine (b,c, Color.cyan);
		Debug.DrawLine (c,d, Color.cyan);
		Debug.DrawLine (d,a, Color.cyan);
	}
}
