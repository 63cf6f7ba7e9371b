using UnityEngine;

[AddComponentMenu("DP2/Camera Follow Target Physics")]
public class CameraFollowTargetPhysics : MonoBehaviour {
	
	//Target completo que ficara no centro da camera
	public Transform target;
	private Transform camOffset;
	private Camera cam;
	//Montei essas variaveis para fazer o comportamento da camera tipo chamada perseguicao
	private bool persegue;
	private float persegueTimer;

	//Limites de camera máximo e mínimo
	public float MinX;
	public float MinY;
	public CameraBounds camBounds;

	//Valores de velocidade e suavidade do chacecam
	public float smooth=15;
	public float followRate = 0.01f;
	public float followRateY = 0.05f;

	//Offset que a camera irá ter em relação ao target:
	public Vector2 Offset = new Vector2(0, 0);

	//Configurar os parametros para a camera poder ter os bounds
	public bool limitBounds = true;
	public float MaxX = 2048;
	public float MaxY = 1024;

	//Parametros pra tamanho da tela
	private float cameraScale=4;
	private Vector3 ScreenSize = new Vector3 (1280, 720, 0);

	//Porcentagem da tela pra ser o espaco de corte
	[Range(0.01f, 0.9f)]
	public float ToleranceRegion = 0.2f;

	void SetCameraTarget(Transform target) {
		this.target=target;
	}
	void SetCameraFollowRate(float target) {
		this.followRate=target;
	}

	void Awake () {
		camOffset = transform.Find ("CameraOffset");
		Messenger.AddListener<Transform> ("SetCameraTarget", SetCameraTarget);
		Messenger.AddListener<float> ("SetCameraFollowRate", SetCameraFollowRate);
		Messenger.AddListener<Rect> ("SetCameraBoundsRect", SetCameraBoundsRect);

		cam = transform.Find ("CameraOffset/Main Camera").GetComponent<Camera> ();
		// cameraScale is pixels per world unit measured on the screen height; e.g. 720 pixels with
		// size 90 gives 8.
		ScreenSize = new Vector3 (Screen.width, Screen.height, 0);
		cameraScale=Screen.height/cam.orthographicSize;
	}
 	
	void LateUpdate() {
		// Recomputes the scale after a window resize so the tolerance and clamp distances stay in
		// world units.
		if (Screen.width != ScreenSize.x || Screen.height != ScreenSize.y) {
			ScreenSize.x=Screen.width;
			ScreenSize.y=Screen.height;
			cameraScale=Screen.height/cam.orthographicSize;
		}
		
		if (target != null) {

			/*
			Area de comportamento normal:
			 Calculamos a hitbox da camera, e copiamos para os camMax e outras duas variaveis uma hitbox um pouco menor:
			 */
			Vector3 camMin = transform.position - ToleranceRegion * ScreenSize / cameraScale;
			Vector3 camMax = transform.position + ToleranceRegion * ScreenSize / cameraScale;
			// These regions are only computed and are not used for movement.
			Vector3 camRealMin = transform.position - .8f* ToleranceRegion * ScreenSize / cameraScale;
			Vector3 camRealMax = transform.position + .8f* ToleranceRegion * ScreenSize / cameraScale;
			
			Vector3 directionX = Vector3.zero;
			float directionY = 0;
			
			//calculamos um vetor que eh o centro da imagem do player + os valores do offset que temos no codigo do player:
			Vector3 aimPos = new Vector3 (target.position.x + Offset.x, target.position.y + Offset.y, transform.position.z);
			
			//Assume que a posição futura(newpos) da camera sera a do player
			Vector3 newPos = aimPos;
			
			//criamos uma variavel que nos ajuda a saber a distancia entre a posicao aimPosX e o centro da camera da tela no eixo X.
			float distX = Mathf.Abs (aimPos.x - transform.position.x);

			// Hysteresis: chasing starts past 3 units and stops under 0.5, so the camera does not
			// jitter near the target.
			if (persegue && distX < 0.5f) {
				//Quando a camera se aproxima do player o suficiente, ela para de perseguir, cortando a direção dela pra direita e esquerda.
				persegue=false;
			}
			if (distX >3) {
				//Perseguir enquanto ele tiver andando pra frente e pra trás
				persegue = true;
			}  
			
			//Caso que a camera esta no modo de perseguicao, ela anda metade da distancia ate o target no eixo X.
			if (persegue) {
				// Aims half-way to the target each frame, which MoveTowards then caps.
				newPos.x = transform.position.x + 0.5f * (aimPos.x - transform.position.x);
			} else {
				// When not chasing, X holds still; Y always aims straight at the target.
				newPos.x = transform.position.x;
			}
			Debug.Log (distX);

			// Caps travel to smooth units per second, e.g. 15 units per second.
			newPos = Vector3.MoveTowards (transform.position, newPos, smooth * Time.deltaTime);
			
			//Enclausurar o mecanismo de ajuste as bordas cinza de ajuste da cam nessa camera:
			if (limitBounds) {
				LimitBounds (ref newPos);
			}
			//faz a posicao ser igual a criada
			transform.position = newPos;
			DebugView ();
			DebugCloseRegion();
			DebugCloseRegion2();
		}
	}

	static void DebugPos(Vector3 camPos) {
		Debug.DrawLine (camPos+new Vector3(-10, 0, 0), camPos+new Vector3(10, 0, 0), Color.cyan);
		Debug.DrawLine (camPos+new Vector3(0, -10, 0), camPos+new Vector3(0, 10, 0), Color.cyan);
	}
	
	//SetCameraBounds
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
		// An assigned CameraBounds overrides any bounds set by message, every frame.
		if (camBounds != null) {
			SetCameraBoundsRect(camBounds);
		}
		// ScreenSize/cameraScale is a full screen width or height in world units, so this margin
		// is twice the half-view of a centred camera.
		Vector3 camerapositionMin = camPos - ScreenSize / cameraScale;
		Vector3 camerapositionMax = camPos + ScreenSize / cameraScale;
		if (camerapositionMin.y < MinY)
			camPos.y = MinY + ScreenSize.y / cameraScale;
		
		if (camerapositionMin.x < MinX)
			camPos.x = MinX + ScreenSize.x / cameraScale;
		
		// Max checks run after min checks, so in a zone smaller than the margin the max edge wins.
		if (camerapositionMax.y > MaxY)
			camPos.y = MaxY - ScreenSize.y / cameraScale;
		
		if (camerapositionMax.x > MaxX)
			camPos.x = MaxX - ScreenSize.x / cameraScale;
	}
	void DebugView() {
		//Jogue o valor dos vertices da imagem de bounds da camera pras variaveis:
		Vector3 a=new Vector3(MinX, MinY, 0);
		Vector3 b=new Vector3(MaxX, MinY, 0);
		Vector3 c=new Vector3(MaxX, MaxY, 0);
		Vector3 d=new Vector3(MinX, MaxY, 0);
		//Mande a linha pra o debugview ver o agregal das conta e modificacoes
		Debug.DrawLine (a,b, Color.magenta);
		Debug.DrawLine (b,c, Color.magenta);
		Debug.DrawLine (c,d, Color.magenta);
		Debug.DrawLine (d,a, Color.magenta);
		
		// These outer corners are computed but not drawn.
		a = new Vector3 (MinX-ScreenSize.x/cameraScale, MinY-ScreenSize.y/cameraScale, 0);
		b = new Vector3 (MaxX+ScreenSize.x/cameraScale, MinY-ScreenSize.y/cameraScale, 0);
		c = new Vector3 (MaxX+ScreenSize.x/cameraScale, MaxY+ScreenSize.y/cameraScale, 0);
		d = new Vector3 (MinX-ScreenSize.x/cameraScale, MaxY+ScreenSize.y/cameraScale, 0);
	}
	
	void DebugCloseRegion() {
		Vector3 camerapositionMin = transform.position - ToleranceRegion*ScreenSize/cameraScale;
		Vector3 camerapositionMax = transform.position + ToleranceRegion*ScreenSize/cameraScale;
		Vector3 a = new Vector3 (camerapositionMin.x, camerapositionMin.y, 0);
		Vector3 b = new Vector3 (camerapositionMax.x, camerapositionMin.y, 0);
		Vector3 c = new Vector3 (camerapositionMax.x, camerapositionMax.y, 0);
		Vector3 d = new Vector3 (camerapositionMin.x, camerapositionMax.y, 0);
		
		Debug.DrawLine (a,b, Color.cyan);
		Debug.DrawLine (b,c, Color.cyan);
		Debug.DrawLine (c,d, Color.cyan);
		Debug.DrawLine (d,a, Color.cyan);
	}

	void DebugCloseRegion2() {
		Vector3 camerapositionMin = transform.position - 0.8f*ToleranceRegion*ScreenSize/cameraScale;
		Vector3 camerapositionMax = transform.position + 0.8f*ToleranceRegion*ScreenSize/cameraScale;
		Vector3 a = new Vector3 (camerapositionMin.x, camerapositionMin.y, 0);
		Vector3 b = new Vector3 (camerapositionMax.x, camerapositionMin.y, 0);
		Vector3 c = new Vector3 (camerapositionMax.x, camerapositionMax.y, 0);
		Vector3 d = new Vector3 (camerapositionMin.x, camerapositionMax.y, 0);
		
		Debug.DrawLine (a,b, Color.yellow);
		Debug.DrawLine (b,c, Color.yellow);
		Debug.DrawLine (c,d, Color.yellow);
		Debug.DrawLine (d,a, Color.yellow);
	}
}
