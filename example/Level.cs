// The example level, built in code as a Unity scene would hold it: GameObjects, their children
// (named as the scripts look them up) and their components with the inspector's fields set before
// Awake (an object is built inactive, then activated). Art and sound are blank placeholders.
// One method a part, each returning what it built; Build() makes the whole level. Tests reuse them.
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Level {
	/* A GameObject under parent (null: the scene's root) at the local position x, y */
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0) {
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	/* A DPEntity of that type, its hitbox w by h from (x - ox, y - oy) */
	public static DPEntity Entity(GameObject g, string type, int w, int h, int ox = 0, int oy = 0) {
		DPEntity e = g.AddComponent<DPEntity>();
		e.type = type;
		e.SetHitbox(w, h, ox, oy);
		return e;
	}

	/* Sets a serialized private field, as the inspector does */
	public static void Set(object o, string field, object value) {
		o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
	}

	/* The screen pixel under a world point, through the main camera */
	public static Vector3 ToScreen(float x, float y) {
		Camera c = Camera.main;
		float k = Screen.height / (2f * c.orthographicSize);
		Vector3 d = new Vector3(x, y, 0) - c.transform.position;
		return new Vector3(Screen.width / 2f + d.x * k, Screen.height / 2f + d.y * k, 0);
	}

	public static Sprite Art() {
		return Sprite.Create(new Texture2D(16, 16), new Rect(0, 0, 16, 16), new Vector2(0.5f, 0.5f));
	}

	static T UI<T>(string name, Transform parent) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	/* EventSystem, DPSfxManager with four voices, the fade Image, the MessageMenu, GameManager (20 clips), DPLoadScreen */
	public static GameManager Services() {
		new GameObject("EventSystem").AddComponent<EventSystem>();
		GameObject sfx = Obj("DPSfxManager");
		for (int i = 0; i < 4; i++)
			UI<AudioSource>("Voice" + i, sfx.transform);
		sfx.AddComponent<DPSfxManager>();
		Transform canvas = Obj("Canvas").transform;
		Image fade = UI<Image>("Fade", canvas);
		fade.color = Color.clear;
		GameObject msg = Obj("MessageMenu", canvas);
		msg.SetActive(false);
		msg.AddComponent<Animator>();
		msg.AddComponent<CanvasGroup>();
		MessageMenu mm = msg.AddComponent<MessageMenu>();
		Set(mm, "text", UI<Text>("Text", msg.transform));
		Set(mm, "avatar", UI<Image>("Avatar", msg.transform));
		Set(mm, "defaultButton", Obj("OK", msg.transform));
		msg.SetActive(true);
		GameObject g = Obj("GameManager");
		g.SetActive(false);
		GameManager gm = g.AddComponent<GameManager>();
		gm.Sounds = new AudioClip[20];
		for (int i = 0; i < gm.Sounds.Length; i++)
			gm.Sounds[i] = AudioClip.Create("sound" + i, 4410, 1, 44100, false);
		gm.FadeImage = fade;
		gm.CameraEffectMaterial = new Material(Shader.Find("DP/CameraEffects"));
		g.SetActive(true);
		Obj("DPLoadScreen").AddComponent<DPLoadScreen>();
		return gm;
	}

	/* The aim point the camera follows, leading the player (its targetEntity is set by Player) */
	public static CameraPlayerTarget CameraTarget(Vector3 pos) {
		return Obj("CameraPlayerTarget", null, pos.x, pos.y).AddComponent<CameraPlayerTarget>();
	}

	/* CameraFollowTarget on a DPEntity, child CameraOffset/Main Camera: Camera, CamShake, AdjustZoom, MouseCursorJoystick */
	public static Camera CameraRig(Transform target) {
		GameObject rig = Obj("CameraRig", null, target.position.x, target.position.y);
		rig.SetActive(false);
		rig.AddComponent<DPEntity>();
		rig.AddComponent<CameraFollowTarget>().target = target;
		GameObject c = Obj("Main Camera", Obj("CameraOffset", rig.transform).transform);
		c.tag = "MainCamera";
		c.transform.localPosition = new Vector3(0, 0, -10);
		Camera cam = c.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 180;
		c.AddComponent<CamShake>();
		c.AddComponent<AdjustZoom>();
		GameObject cursor = Host.NewPrefab("Cursor");
		cursor.AddComponent<SpriteRenderer>().sprite = Art();
		cursor.AddComponent<Animator>();
		MouseCursorJoystick mcj = c.AddComponent<MouseCursorJoystick>();
		mcj.mouseCursorPrefab = cursor;
		mcj.DisableMouse = false;
		mcj.AlternativeMouseMode = false;
		rig.SetActive(true);
		return cam;
	}

	/* A zone of the camera's bounds, w by h from its bottom-left corner */
	public static CameraBounds CameraBounds(float x, float y, int w, int h) {
		GameObject g = Obj("CameraBounds", null, x, y);
		Entity(g, "", w, h);
		CameraBounds cb = g.AddComponent<CameraBounds>();
		cb.Width = w;
		cb.Height = h;
		return cb;
	}

	/* The WaveBullet prefab: a sprite child and a PlayerAttackHitbox child */
	public static GameObject Bullet() {
		GameObject b = Host.NewPrefab("WaveBullet");
		DPEntity e = Entity(b, "", 8, 8, 4, 4);
		WaveBullet wb = b.AddComponent<WaveBullet>();
		GameObject sp = Obj("sprite", b.transform);
		sp.AddComponent<SpriteRenderer>().sprite = Art();
		wb.spTransform = sp.transform;
		GameObject hit = Obj("hitbox", b.transform);
		Entity(hit, "PlayerAttackHitbox", 12, 12, 6, 6);
		hit.AddComponent<PlayerAttackHitbox>().parent = e;
		return b;
	}

	static ParticleSystem Particles(string name, Transform parent) {
		return UI<ParticleSystem>(name, parent);
	}

	/* GameObject "Player" (type "player") with the scripts of the shooting player, the children they look up and its HUD;
	   wires the scene's CameraPlayerTarget and MouseCursorJoystick (build CameraTarget and CameraRig first) */
	public static PlatformController Player(Vector3 pos) {
		GameObject p = Obj("Player", null, pos.x, pos.y);
		p.SetActive(false);
		p.tag = "Player";
		Transform t = p.transform;
		DPEntity dpe = Entity(p, "player", 16, 24, 8, 0);
		GameObject life = Obj("LifeHitbox", t);
		Entity(life, "LifeHitbox", 12, 20, 6, 0);
		life.AddComponent<PlayerLifeHitbox>();
		Entity(Obj("stompHitbox", t, 0, -2), "", 14, 4, 7, 0);
		GameObject sprite = Obj("PlayerSprite", Obj("sprite", t).transform);
		sprite.AddComponent<SpriteRenderer>().sprite = Art();
		sprite.AddComponent<Animator>();
		UI<SpriteRenderer>("EatMsg", t).enabled = false;
		UI<SpriteRenderer>("NhocMsg", t).enabled = false;
		Particles("ParticleMetabalDistortion", Particles("ParticleMetaball", t).transform);
		Particles("ParticleSwim", t);
		Transform parts = Obj("particles", t).transform;
		foreach (string n in new string[] { "WalkParticles", "JumpParticles", "GroundParticles1", "GroundParticles2",
			"WalljumpParticles1", "WalljumpParticles2", "SlideParticles1", "SlideParticles2" })
			Particles(n, parts);
		PlatformController pc = p.AddComponent<PlatformController>();
		pc.playerCameraTarget = Object.FindObjectOfType<CameraPlayerTarget>();
		pc.playerCameraTarget.targetEntity = dpe;
		p.AddComponent<PlayerLife>();
		p.AddComponent<CheckPointPlayer>();
		PlayerShoot shoot = p.AddComponent<PlayerShoot>();
		shoot.bulletPrefab = Bullet();
		shoot.OriginLeft = Obj("OriginLeft", t, -12, 12).transform;
		shoot.OriginRight = Obj("OriginRight", t, 12, 12).transform;
		p.AddComponent<PlayerStomp>();
		PlayerPaint paint = p.AddComponent<PlayerPaint>();
		paint.cursor = Object.FindObjectOfType<MouseCursorJoystick>();
		paint.podeDesenhar = true;
		p.AddComponent<PlayerManagement>();
		p.AddComponent<PlayerSounds>();
		PlayerUI ui = p.AddComponent<PlayerUI>();
		Transform hud = Obj("PlayerHUD").transform;
		ui.attackBar = UI<Slider>("AttackBar", hud);
		UI<Image>("Fill", Obj("Fill Area", ui.attackBar.transform).transform).color = Color.yellow;
		ui.lifeBar = UI<UIPlayerLife>("LifeBar", hud);
		ui.lifeBar.sprites = new Image[10];
		for (int i = 0; i < 10; i++)
			ui.lifeBar.sprites[i] = UI<Image>("Life" + i, ui.lifeBar.transform);
		p.AddComponent<WalkParticles>();
		p.SetActive(true);
		return pc;
	}

	/* The melee set, apart from the level's player (both read Use; the game's player scripts join the shot):
	   PlayerAttack, PlayerAttackLogic and the AttackHitBoxesL/R groups */
	public static PlayerAttack Melee(PlatformController pc) {
		for (int s = -1; s <= 1; s += 2) {
			GameObject grp = Obj(s < 0 ? "AttackHitBoxesL" : "AttackHitBoxesR", pc.transform);
			grp.AddComponent<PlayerHitBoxGroup>();
			Entity(Obj("hitbox", grp.transform, s * 16, 12), "", 16, 16, 8, 8);
		}
		pc.gameObject.AddComponent<PlayerAttackLogic>();
		return pc.gameObject.AddComponent<PlayerAttack>();
	}

	/* Solid ground: a "level" box w by h from its bottom-left corner */
	public static DPEntity Floor(float x, float y, int w, int h) {
		return Entity(Obj("Floor", null, x, y), "level", w, h);
	}

	/* A paint surface (MousePaintNew, solid "level" where painted) w by h, painted through the camera's cursor */
	public static MousePaintNew PaintSurface(float x, float y, int w, int h, Camera cam, params DPEntity[] ignore) {
		GameObject g = Obj("PaintSurface", null, x, y);
		g.SetActive(false);
		Entity(g, "level", w, h);
		MousePaintNew mp = g.AddComponent<MousePaintNew>();
		mp.CameraPixelart = cam;
		mp.TextureWidth = w;
		mp.TextureHeight = h;
		mp.ignoreEntities = ignore;
		g.SetActive(true);
		return mp;
	}

	/* A checkpoint the player saves by touching it */
	public static DPEntity Checkpoint(float x, float y) {
		DPEntity e = Entity(Obj("Checkpoint", null, x, y), "checkpoint", 16, 32, 8, 0);
		e.gameObject.AddComponent<Animator>();
		e.gameObject.AddComponent<CheckPoint>();
		return e;
	}

	/* A water zone (TriggerZone + AirDetection; land: back to walking) w by h */
	public static TriggerZone Water(float x, float y, int w, int h, bool land = false) {
		GameObject g = Obj(land ? "Land" : "Water", null, x, y);
		Entity(g, "zone", w, h);
		g.AddComponent<AirDetection>().ModeTerra = land;
		return g.GetComponent<TriggerZone>();
	}

	/* A piece of trash (LixoLife) standing at x, y */
	public static LixoLife Trash(float x, float y) {
		GameObject g = Obj("Lixo", null, x, y);
		Entity(g, "lixo", 24, 24, 12, 0);
		GameObject sp = Obj("sprite", g.transform, 0, 12);
		sp.AddComponent<SpriteRenderer>();
		sp.AddComponent<Animator>();
		Particles("ParticleSwim", g.transform);
		LixoLife l = g.AddComponent<LixoLife>();
		l.sps = new Sprite[] { Art() };
		return l;
	}

	/* The trash counter (UILixoCounter) and the end of the game (EndGame, on a TriggerZone at x, y) */
	public static UILixoCounter TrashCounter(float x, float y) {
		GameObject g = Obj("LixoCounter");
		UILixoCounter c = g.AddComponent<UILixoCounter>();
		c.texto = UI<Text>("Count", g.transform);
		c.texto2 = UI<Text>("Total", g.transform);
		GameObject end = Obj("EndGame", null, x, y);
		Entity(end, "", 32, 64);
		EndGame eg = end.AddComponent<EndGame>();
		eg.endParticles = Particles("EndParticles", end.transform);
		eg.spEndGame = UI<SpriteRenderer>("TheEnd", end.transform);
		eg.spEndGame.color = new Color(1, 1, 1, 0);
		return c;
	}

	static T Menu<T>(string name, Transform parent) where T : Component {
		GameObject g = Obj(name, parent);
		g.AddComponent<Animator>();
		g.AddComponent<CanvasGroup>();
		return g.AddComponent<T>();
	}

	/* PauseScreen + PauseScreenPresentation with its PauseMenu and ControlsMenu (Esc pauses) */
	public static PauseScreen PauseScreen() {
		GameObject g = Obj("PauseScreen");
		PauseScreen ps = g.AddComponent<PauseScreen>();
		PauseScreenPresentation pp = g.AddComponent<PauseScreenPresentation>();
		pp.PauseUI = Menu<PauseMenu>("PauseMenu", g.transform);
		pp.ControlsUI = Menu<ControlsMenu>("ControlsMenu", g.transform);
		return ps;
	}

	/* The whole level: a floor from x -64 to 1536 (top at y 32), the player falling onto it at x 64, a checkpoint at 112,
	   three pieces of trash at 280, 320, 360, the paint surface above (460, 120), water from x 720 */
	public static PlatformController Build() {
		Services();
		Vector3 start = new Vector3(64, 48, 0);
		Camera cam = CameraRig(CameraTarget(start).transform);
		CameraBounds(0, 0, 1536, 720);
		Floor(-64, 0, 1600, 32);
		PlatformController pc = Player(start);
		Checkpoint(112, 32);
		for (int i = 0; i < 3; i++)
			Trash(280 + 40 * i, 32);
		TrashCounter(1400, 32);
		PaintSurface(460, 120, 128, 128, cam, pc.GetComponent<DPEntity>());
		Water(720, 32, 300, 200);
		PauseScreen();
		return pc;
	}
}
