using UnityEngine;

/// <summary>
/// Cursor is a child of this camera, steered by stick or mouse, and kept inside the camera's
/// orthographic view.
/// </summary>
public class MouseCursorJoystick : MonoBehaviour {
	// Jogador Paint: Guarda referencia para o playerPaint no momento em que o jogo esta rodando.
	private PlayerPaint pPaint;
	// Camera: armazena referencia da camera principal do jogo, a que filma o player.
	private Camera cam;
	// MousePointer sem mouse: armazena a referencia de um prefab com o sprite que sera o ponteiro do mouse.
	[Header("Prefab do cursor:")]
	public GameObject mouseCursorPrefab;
	
	// Referencias da objeto do prefab do cursor.
	private Transform mouseCursorObject;
	private Animator mouseAnim;
	
	// Se true desativa o uso do mouse e trava as variaveis no modo neutro
	[Header("Desativa input do mouse?:")] 
	public bool DisableMouse = true;
	
	// Ativou o joystick em uma frame de tempo, para de capturar input do mouse
	private bool ativouJoy = false;
	// Joystick na posicao normal
	private bool JoyNeutro = false;
	// ultima posicao do mouse em uma frame de tempo
	private Vector2 lastMousePos = Vector3.zero;
	// referencias para o limite de posicionamento
	private float MinX, MinY, MaxX=1280, MaxY=720;
	
	// Armazena tamanho da tela
	private Vector3 ScreenSize = new Vector3(0,0,0);
	// Configuracao de Joystick
	[Header("Configuracao de Joystick:")]
	public float StickSensibility = 4;
	// Configuracao de Joystick
	public bool AlternativeMouseMode = true;
	// Se true o cursos ta parado. {Ação ou pause do jogo somente}
	private bool trava = false;
	// Seta a posicao quando apertar o controle de Reset
	public Vector3 ResetCursorOffset = new Vector3(0, 32, 0);
	// Variaveis do CInput para configuração de input da camera
	private string JoyHorizontal="MiraX", JoyVertical="MiraY", JoyButton="Action", JoyResetView="ResetCursor";
	// Se true pode desenhar os brushs
	private bool podeDesenhar = false;
	// Se true o inventario esta desenhado e a seta do joystick tem o mesmo valor do mouse para mover a seta do inventario
	private bool inventarioAtivo = false;
	private bool firsTime = true;
	// Se true is entered screen detection.
	private bool entrou = false;
	
	public void SetPlayerPaint(PlayerPaint paint)
	{
		pPaint = paint;
	}
	
	public PlayerPaint GetPlayerPaint()
	{
		return pPaint;
	}
	
	// Retorna a posicao do mouse como se fosse o Input mesmo, porem sem o Input mesmo, serve para quando ta fazendo o redimensionamento com brush
	public Vector3 MousePos()
	{
		return new Vector3(mouseCursorObject.position.x, mouseCursorObject.position.y, 0);
	}
	
	public Vector3 MousePosLocal()
	{
		// While paused, FixedUpdate stops moving the cursor, so the real mouse position is
		// returned instead.
		if (Time.timeScale < 0.1f)
		{
			return Input.mousePosition;
		}
		
		// World size of the visible area. With orthographicSize 360, aspect 16/9 and a full rect,
		// this is 1280x720, so on a 1920x1080 screen scaleX = scaleY = 1.5.
		float frustumHeight = cam.orthographicSize * 2.0f * cam.rect.height;
		float frustumWidth = cam.aspect * frustumHeight * cam.rect.width;
		
		float scaleX = (Screen.width / frustumWidth);
		float scaleY = (Screen.height / frustumHeight);
		
		Vector3 res = Vector3.zero;
		// Local position is relative to the camera centre, so half the frustum is added to move
		// the origin to the screen's bottom-left corner.
		if (AlternateLocalPos)
		{
			/*Converte coordenada no workspace para coordenada na tela*/
			res = new Vector3(scaleX * mouseCursorObject.localPosition.x, scaleY * mouseCursorObject.localPosition.y, 0f) + new Vector3(scaleX * frustumWidth * 0.5f, scaleY * frustumHeight * 0.5f);
		}
		else
		{
			
			// The local position is halved here, then the result is fitted into the camera's
			// viewport rect and shifted by its screen offset.
			res = new Vector3(scaleX * mouseCursorObject.localPosition.x * 0.5f, scaleY * mouseCursorObject.localPosition.y * 0.5f, 0f) + new Vector3(scaleX * frustumWidth * 0.5f, scaleY * frustumHeight * 0.5f);
			
			/*Aplica view do player como tamanho maximo dentro do espaco da tela*/
			res.x *= cam.rect.width;
			res.y *= cam.rect.height;
			res += new Vector3(Screen.width*cam.rect.x, Screen.height*cam.rect.y, 0);
		}
		
		return res;
	}
	
	// Resseta a posicao do cursor para o centro da tela
	public void ResetCursor()
	{
		// The cursor's local z of 50 places it along the camera's forward axis.
		this.mouseCursorObject.localPosition = new Vector3(0, 0, 50) + this.ResetCursorOffset;
		if (pPaint != null)
		{
			pPaint.PaintCursorReset();
		}
	}
	
	private void Awake()
	{
		this.cam = this.GetComponent<Camera>();
		
		// Parenting to the camera makes the cursor follow the view, so clamping and local
		// coordinates stay relative to the camera.
		GameObject g = GameObject.Instantiate(this.mouseCursorPrefab, this.transform.position, Quaternion.identity) as GameObject;
		this.mouseAnim = g.GetComponent<Animator>();
		this.mouseCursorObject = g.transform;
		this.mouseCursorObject.parent = this.transform;
		this.mouseCursorObject.localPosition = new Vector3(0, 0, 50) + this.ResetCursorOffset;
		
		Cursor.visible = true;
		
		// Bounds must exist before the first FixedUpdate. MaxX/MaxY start at 1280/720 only until
		// this call.
		CalcScreenSizeAndScale();
		
	}
	
	public string GetJoyButton()
	{
		return JoyButton;
	}
	
	public void SetControls(PlayerControlsConfig config)
	{
		JoyHorizontal = config.Action1;
		JoyVertical = config.Action2;
		JoyButton = config.Action3;
		JoyResetView = config.Action5;
	}
	
	
	// Se true o cursor tem input
	public bool Ativo()
	{
		return !trava;
	}
	
	// Desativa input do cursor
	private void TravaControle()
	{
		this.trava = true;
	}
	
	// Reativa input do cursor
	private void DestravaControle()
	{
		this.trava = false;
	}
	
	// Se true a brush esta desativada.
	public bool Desativado()
	{
		return !podeDesenhar;
	}
	
	// Ativa brush
	public void AtivaDesenho()
	{
		this.podeDesenhar = true;
	}
	
	// Desativa brush
	public void DesativaDesenho()
	{
		this.podeDesenhar = false;
	}

	// Se true o inventario esta desenhado e a seta do joystick tem o mesmo valor do mouse para mover a seta do inventario
	public bool IsInventoryActive()
	{
		return this.inventarioAtivo;
	}
	
	// Ativa inventario
	public void AtivouInventario()
	{
		this.inventarioAtivo = true;
	}
	
	// Desativa inventario
	public void DesativouInventario()
	{
		this.inventarioAtivo = false;
	}
	
	void FixedUpdate () {
		// Algum componente checa se a tela foi Resized.
		if (Screen.width != ScreenSize.x || Screen.height != ScreenSize.y)
			CalcScreenSizeAndScale();
		// Se true o cursor esta bloqueado
		if (trava)
			return;
		// Se true o Cursor esta pausado
		if (Time.timeScale < 0.1f)
			return;
		
		// Resseta a posicao para o centro
		if (cInput.GetKeyDown(JoyResetView))
		{
			ResetCursor();
		}
		
		// Calcula escala
		float pcount = Screen.height / cam.orthographicSize;
		
		// Pega movimento do joystick
		float sx = cInput.GetAxis(JoyHorizontal);
		float sy = cInput.GetAxis(JoyVertical);
		// Pega movimento em X do mouse
		float mx = Input.GetAxisRaw ("Mouse X");
		// Pega movimento em Y do mouse
		float my = Input.GetAxisRaw ("Mouse Y");
		
		// Ativou o joystick?
		if (sx != 0 || sy != 0)
		{
			// ativouJoy stays set after the stick returns to neutral, until mouse movement clears
			// it.
			ativouJoy = true;
			JoyNeutro = false;
		}
		else
		{
			JoyNeutro = true;
		} 
		
		// Difereça X entre a posicao atual do mouse e a posicao do mouse no frame anterior.
		float dx = Input.mousePosition.x - lastMousePos.x;
		// Difereça Y entre a posicao atual do mouse e a posicao do mouse no frame anterior.
		float dy = Input.mousePosition.y - lastMousePos.y;
		// Atualiza posicao do mouse de acordo com o frame pausado.
		lastMousePos = Input.mousePosition;
		
		// Se true tem input do mouse
		if (DisableMouse == false)
		{
			// Existiu input do mouse?
			if (mx != 0 || my != 0)
			{
				// Any mouse movement hands control back to the mouse, even while the stick is
				// deflected.
				ativouJoy = false;
			}
			
			if (dx != 0 || dy != 0)
			{
				ativouJoy = false;
			}
		}
		
		// Se true quer dizer que é o primeiro frame do jogo
		if (firsTime)
		{
			firsTime = false;
			// The first step always uses the stick path, so an initial mouse delta cannot move the
			// cursor.
			ativouJoy = true;
		}
		
		if (ativouJoy)
		{
			mouseCursorObject.localPosition += new Vector3(StickSensibility * sx, StickSensibility * sy);
			// Rounded to whole units to keep the cursor on the pixel grid.
			mouseCursorObject.localPosition = new Vector3( Mathf.RoundToInt(mouseCursorObject.localPosition.x), Mathf.RoundToInt(mouseCursorObject.localPosition.y), mouseCursorObject.localPosition.z);
		}
		
		else
		{
			// Se true usa mouse
			if (DisableMouse == false)
			{
				if (AlternativeMouseMode)
				{
					mouseCursorObject.localPosition += new Vector3(pcount * mx, pcount * my);
					mouseCursorObject.localPosition = new Vector3( Mathf.RoundToInt(mouseCursorObject.localPosition.x), Mathf.RoundToInt(mouseCursorObject.localPosition.y), mouseCursorObject.localPosition.z);
				}
				else
				{
					// The mouse ray is projected onto the z = 0 plane to get the world point under
					// the pointer.
					Ray r = cam.ScreenPointToRay(Input.mousePosition);
					Vector3 rPos = new Vector3(0,0,0);
					Plane xy = new Plane(Vector3.forward, Vector3.zero);
					float distance = 0;
					
					if(xy.Raycast(r, out distance))
					{
						rPos = r.GetPoint(distance);
					}
					
					mouseCursorObject.position = new Vector3( Mathf.RoundToInt(rPos.x), Mathf.RoundToInt(rPos.y), mouseCursorObject.position.z);
				}
				
			}
		}
		
		// The limits are offsets from the camera position, so the cursor stays in view while the
		// camera moves. Clamping runs after every input mode.
		Vector3 c1 = new Vector3(MinX, MinY, 0) + this.transform.position;
		Vector3 c2 = new Vector3(MaxX, MaxY, 0) + this.transform.position;
		
		float clampX = Mathf.Clamp(this.mouseCursorObject.position.x, c1.x, c2.x);
		float clampY = Mathf.Clamp(this.mouseCursorObject.position.y, c1.y, c2.y);
		
		this.mouseCursorObject.position = new Vector3(clampX, clampY, mouseCursorObject.position.z);
	}
	
	private void CalcScreenSizeAndScale()
	{
		ScreenSize.x = Screen.width;
		ScreenSize.y = Screen.height;
		// For example, orthographicSize 360 and aspect 16/9 give limits of ±640 in x and ±360 in
		// y.
		float orthographicSize = 2 * this.cam.orthographicSize;
		float orthographicSizeAspect = orthographicSize * this.cam.aspect;
		float minX = -orthographicSizeAspect / 2;
		float minY = -orthographicSize / 2;
		float maxX = orthographicSizeAspect / 2;
		float maxY = orthographicSize / 2;
		
		MinX = minX / 1;
		MinY = minY / 1;
		MaxX = maxX / 1;
		MaxY = maxY / 1;
	}
	
	private void DebugView()
	{
		Vector3 c1 = new Vector3(MinX, MinY, 0) + this.transform.position;
		Vector3 c2 = new Vector3(MaxX, MinY, 0) + this.transform.position;
		Vector3 c3 = new Vector3(MaxX, MaxY, 0) + this.transform.position;
		Vector3 c4 = new Vector3(MinX, MaxY, 0) + this.transform.position;
		
		Debug.DrawLine(c1, c2, Color.yellow);
		Debug.DrawLine(c2, c3, Color.yellow);
		Debug.DrawLine(c3, c4, Color.yellow);
		Debug.DrawLine(c4, c1, Color.yellow);
	}
	
	public void Entrou()
	{
		// "In" plays only while drawing is enabled. entrou records it so that "Out" is never
		// triggered without a matching "In".
		if (this.mouseAnim != null && podeDesenhar)
		{
			this.entrou = true;
			this.mouseAnim.SetTrigger("In");
		}
	}
	
	public void Saiu()
	{
		if (this.mouseAnim != null && this.entrou)
		{
			this.entrou = false;
			this.mouseAnim.SetTrigger("Out");
		}
	}
    // Alternativa para coordenada no local:
    [SerializeField]
    public bool AlternateLocalPos = false;
}
