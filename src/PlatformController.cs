using UnityEngine;

/// <summary>
/// The player's movement, one world unit a pixel: speeds are pixels per fixed step. Walks with
/// Left/Right, falls under gravity, jumps on a fresh Jump press, lands on "level" and, from above
/// while falling, on "OneWayPlatform". Swimming (no gravity, Up/Down move, no jump) is set by
/// AirDetection.
/// </summary>
[RequireComponent(typeof(DPEntity))]
public class PlatformController : MonoBehaviour {
	public delegate void PlatformEvent();
	public delegate void PlatformDirEvent(int dir);
	public event PlatformEvent OnJumpAction;
	public event PlatformEvent OnHitGround;
	public event PlatformEvent OnJumpTolera;
	public event PlatformEvent OnAirJumpAction;
	public event PlatformEvent OnEnterLadder;
	public event PlatformEvent OnExitLadder;
	public event PlatformDirEvent OnSliding;
	public event PlatformDirEvent OnWallJumpAction;

	float WalkSpeed = 3;
	float Acceleration = 0.5f;
	float Gravity = 0.5f;
	float MaxFallSpeed = 8;
	float JumpSpeed = 7;
	float SlideSpeed = 1;
	float WallJumpSpeedX = 4;
	float WallJumpTime = 0.15f;
	float JumpTolerance = 0.1f;

	public Vector2 Velocity;
	public float VelocityY {
		get { return Velocity.y; }
		set { Velocity.y = value; }
	}
	public int FACING_DIR = 1;
	public bool OnGround, OnJump, onFall, onStomp;
	public bool isTopDown, useGravity = true, useYMovement, useJump = true;
	public bool Trava, Bloqueio;
	public float knockbackTime = 0.4f;
	public CameraPlayerTarget playerCameraTarget;

	PlayerControlsConfig controls = new PlayerControlsConfig("Up", "Down", "Left", "Right",
		"Jump", "Dash", "Run", "MiraX", "MiraY", "Action", "Use", "ResetCursor", "PrevItem", "NextItem", "UseItem");
	DPEntity dpe;
	static readonly string[] paredes = { "level" };
	static readonly string[] chaos = { "level", "OneWayPlatform" };
	bool soltou = true;
	float knockbackTimer;
	float airTimer;

	void Start () {
		dpe = GetComponent<DPEntity>();
		if (playerCameraTarget == null)
			playerCameraTarget = FindObjectOfType<CameraPlayerTarget>();
	}

	public void SetControls (PlayerControlsConfig config) {
		controls = config;
	}

	/// <summary>
	/// false: a held Jump counts as not yet released, so it gives no new jump.
	/// </summary>
	public void setSoltou (bool value) {
		soltou = value;
	}

	public Vector3 DirectionToVector () {
		return new Vector3(FACING_DIR, 0, 0);
	}

	/// <summary>
	/// Pushes the player (to the left or right) and ignores input for duration seconds.
	/// </summary>
	public void DoKnockback (bool toLeft, float duration, float speedX, float speedY) {
		knockbackTimer = duration;
		Velocity = new Vector2(toLeft ? -speedX : speedX, speedY);
	}

	void TravaControle () {
		Trava = true;
	}

	void DestravaControle () {
		Trava = false;
	}

	/// <summary>
	/// Standing on "level", or on top of a OneWayPlatform it does not overlap.
	/// </summary>
	bool NoChao () {
		return dpe.Collide("level", dpe.x, dpe.y - 1) != null
			|| (dpe.Collide("OneWayPlatform", dpe.x, dpe.y - 1) != null && dpe.Collide("OneWayPlatform", dpe.x, dpe.y) == null);
	}

	void FixedUpdate () {
		bool chao = NoChao();
		bool livre = !Trava && knockbackTimer <= 0;
		if (knockbackTimer > 0)
			knockbackTimer -= Time.deltaTime;

		// A jump needs a fresh press: the key is consumed while held.
		bool pulo = cInput.GetKey(controls.Jump);
		bool novoPulo = pulo && soltou && livre;
		soltou = !pulo;

		int h = 0, v = 0;
		if (livre) {
			if (cInput.GetKey(controls.Left)) h--;
			if (cInput.GetKey(controls.Right)) h++;
			if (cInput.GetKey(controls.Up)) v++;
			if (cInput.GetKey(controls.Down)) v--;
			if (Bloqueio) h = 0;
			if (h != 0) FACING_DIR = h;
			Velocity.x = Mathf.MoveTowards(Velocity.x, h * WalkSpeed, Acceleration);
		} else if (knockbackTimer <= 0)
			Velocity.x = Mathf.MoveTowards(Velocity.x, 0, Acceleration);

		if (useGravity)
			Velocity.y = Mathf.Max(Velocity.y - Gravity, -MaxFallSpeed);
		else if (useYMovement && knockbackTimer <= 0)
			Velocity.y = Mathf.MoveTowards(Velocity.y, v * WalkSpeed, Acceleration);

		// Falling against a wall while pushing into it slows the fall.
		int parede = 0;
		if (!chao && useGravity && h != 0 && Velocity.y < 0 && dpe.Collide("level", dpe.x + h, dpe.y) != null) {
			parede = h;
			Velocity.y = Mathf.Max(Velocity.y, -SlideSpeed);
			if (OnSliding != null)
				OnSliding(parede);
		}

		if (useJump && novoPulo) {
			if (chao)
				Pula();
			else if (parede != 0) {
				Velocity = new Vector2(-parede * WallJumpSpeedX, JumpSpeed);
				FACING_DIR = -parede;
				knockbackTimer = WallJumpTime;
				OnJump = true;
				if (OnWallJumpAction != null)
					OnWallJumpAction(parede);
			} else if (!OnJump && airTimer <= JumpTolerance) {
				if (OnJumpTolera != null)
					OnJumpTolera();
				Pula();
			}
		}

		dpe.MoveBy(Velocity.x, 0, paredes, true);
		if (Velocity.x != 0 && dpe.Collide("level", dpe.x + Mathf.Sign(Velocity.x), dpe.y) != null)
			Velocity.x = 0;

		// A OneWayPlatform holds only from above: not while rising, nor while still inside it.
		bool segura = Velocity.y <= 0 && dpe.Collide("OneWayPlatform", dpe.x, dpe.y) == null;
		dpe.MoveBy(0, Velocity.y, segura ? chaos : paredes, true);

		if (Velocity.y <= 0 && NoChao()) {
			Velocity.y = 0;
			if (!OnGround) {
				OnGround = true;
				OnJump = false;
				onFall = false;
				if (OnHitGround != null)
					OnHitGround();
			}
		} else {
			OnGround = false;
			if (Velocity.y > 0 && dpe.Collide("level", dpe.x, dpe.y + 1) != null)
				Velocity.y = 0;
			if (Velocity.y < 0)
				onFall = true;
		}

		if (OnGround)
			airTimer = 0;
		else
			airTimer += Time.deltaTime;
	}

	void Pula () {
		Velocity.y = JumpSpeed;
		OnJump = true;
		if (OnJumpAction != null)
			OnJumpAction();
	}
}
