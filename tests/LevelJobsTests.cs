/*
 * Scene tests for the level's objects, the menus, the dialogs and the sound managers, each built
 * from Level helpers in a fresh scene. Most tests call World to get the services, a camera rig, a
 * floor and a player, then drive the player with key presses from Host and step time with
 * Host.Frame or Host.Seconds. Objects whose components need other parts of their hierarchy are
 * built inactive and activated last. Results are read through component state, through events
 * counted in lambdas, and through the clips recorded on AudioSource.played.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The level's objects, the menus and the sound, in scenes of Level's parts.
public class LevelJobsTests {
	/* The services, the camera rig and the player standing at x on the floor (top at y 32) */
	static PlatformController World(float x) {
		Level.Services();
		Vector3 p = new Vector3(x, 32, 0);
		// The camera rig follows a target created at the player's starting point.
		Level.CameraRig(Level.CameraTarget(p).transform);
		Level.Floor(-64, 0, 1600, 32);
		return Level.Player(p);
	}

	static AudioClip Clip(string name, float seconds = 0.1f) {
		// The clip is mono at 44100 Hz, with a sample count of 44100 times seconds; the default
		// 0.1 s gives 4410 samples.
		return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
	}

	/// <summary>
	/// Holding the key for one frame and releasing it for one frame gives exactly one press edge
	/// per call.
	/// </summary>
	static void Tap(KeyCode k) {
		Host.Press(k);
		Host.Frame();
		Host.Release(k);
		Host.Frame();
	}

	[Fact]
	public void ShotsCollectTheTrashAndTheLastPieceEndsTheGameIntoMenu() {
		Host.NewScene();
		PlayerShoot shoot = World(64).GetComponent<PlayerShoot>();
		LixoLife a = Level.Trash(84, 32), b = Level.Trash(190, 32);   // a next to the player: a shot hits it once
		UILixoCounter c = Level.TrashCounter(1400, 32);
		SpriteRenderer theEnd = GameObject.Find("TheEnd").GetComponent<SpriteRenderer>();
		int ends = 0;
		c.OnGameEnd += () => ends++;
		Host.Press(KeyCode.X);
		Host.Seconds(0.5f);
		// a has taken one shot, while b is out of reach and keeps 3.
		Assert.Equal((2, 3), (a.Life, b.Life));
		Host.Seconds(1.5f);
		Assert.True(a == null);
		// The counter shows 1 of 2 collected, and the game has not ended yet.
		Assert.Equal(("1", "/2", 0), (c.texto.text, c.texto2.text, ends));
		shoot.fireRate = 60;   // shots every 2 frames: more hit b while it shrinks, and it counts once
		Host.Seconds(1f);
		// The second piece brings the count to 2 and raises OnGameEnd exactly once, and time is
		// slowed to half speed. Four seconds later time runs at normal speed and TheEnd is fully
		// opaque, and after ten more seconds the menu scene is active.
		Assert.Equal((2, 1, 0.5f), (c.currentLixo, ends, Time.timeScale));
		Host.Seconds(4f);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(theEnd.color.a > 0.99f);
		Host.Seconds(10f);
		Assert.Equal("menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ShotsWearTheIceBlockDownStateByStateUntilItBreaks() {
		Host.NewScene();
		World(64);
		GameObject g = Level.Obj("IceBlock", null, 150, 32);
		// Unity runs Awake and OnEnable on an inactive object only when it is activated, so the
		// components start with the sprite, the animator and the particles already in place.
		g.SetActive(false);
		DPEntity e = Level.Entity(g, "enemy", 32, 32, 16, 0);
		GameObject sp = Level.Obj("sprite", g.transform);
		sp.AddComponent<SpriteRenderer>();
		Animator anim = sp.AddComponent<Animator>();
		ParticleSystem ps = Level.Obj("ParticleSwim", g.transform).AddComponent<ParticleSystem>();
		EnemyLife life = g.AddComponent<EnemyLife>();
		g.AddComponent<IceBlock>();
		g.SetActive(true);
		Host.Frame();
		// The block starts in animator state dano3, and one shot takes it to 2 hit points and
		// state dano2.
		Assert.Equal("dano3", anim.currentState);
		Host.Press(KeyCode.X);
		Host.Seconds(0.55f);
		Assert.Equal((2, "dano2"), (life.HitPointsCurrent, anim.currentState));
		// The third shot is a bullet back from the pool: it hits again.
		Host.Seconds(1f);
		// At 0 hit points the entity's type is emptied, so type queries no longer find it, and the
		// particle system has emitted 50.
		Assert.Equal((0, "", 50), (life.HitPointsCurrent, e.type, ps.emittedCount));
		g.SendMessage("ActivateStomp");   // the broken block dies once
		Assert.Equal(50, ps.emittedCount);
		Host.Seconds(0.8f);
		Assert.True(g == null);
	}

	[Fact]
	public void PlatformTakesThePlayerFromBelowCarriesHimToAAndBackThenStops() {
		Host.NewScene();
		PlatformController pc = World(124);
		GameObject g = Level.Obj("Platform", null, 100, 70);
		g.SetActive(false);
		Level.Entity(g, "", 48, 8, 0, 8);
		g.AddComponent<Animator>();
		PlataformaMove pm = g.AddComponent<PlataformaMove>();
		pm.pontoA = new Vector3(0, 60, 0);
		pm.speed = 200;
		pm.endState2 = PlataformaMove.PlatformState.Stopped;
		g.SetActive(true);
		int ends = 0;
		pm.OnEnd += () => ends++;
		Host.Frame(10);
		Host.Press(KeyCode.Space);
		Host.Frame(10);
		Host.Release(KeyCode.Space);
		// Just after the jump the player is not yet a child of the platform.
		Assert.Null(pc.transform.parent);
		float top = 0;
		for (int i = 0; i < 100; i++) {
			Host.Frame();
			top = Mathf.Max(top, pc.transform.position.y);
		}
		Assert.Equal(g.transform, pc.transform.parent);
		Assert.True(top >= 128);
		// After the trip the platform is stopped, OnEnd has fired once, and the platform and the
		// player both stand at y 71.
		Assert.Equal((PlataformaMove.PlatformState.Stopped, 1, 71f, 71f), (pm.currentState, ends, g.transform.position.y, pc.transform.position.y));
		Host.Press(KeyCode.Space);
		Host.Frame(5);
		// Jumping off the platform takes the player out of its hierarchy again.
		Assert.Null(pc.transform.parent);
	}

	[Fact]
	public void BlockEasesIntoPlaceWhileThePlayerIsNearAndBackWhenHeLeaves() {
		Host.NewScene();
		World(64);
		GameObject g = Level.Obj("Zone", null, 150, 32);
		g.SetActive(false);
		Level.Entity(g, "", 64, 64);
		AudioSource au = g.AddComponent<AudioSource>();
		au.clip = Clip("door");
		au.playOnAwake = false;
		Transform b = Level.Entity(Level.Obj("bloco", g.transform, 32, 100), "level", 32, 16).transform;
		MoveParaPosicaoQuandoPerto m = g.AddComponent<MoveParaPosicaoQuandoPerto>();
		m.OrigemOffset = new Vector3(0, 60, 0);
		m.time = 1;
		g.SetActive(true);
		Host.Frame();
		// 192 is OrigemOffset (60) above 132, the height where the block settles while the player
		// is near.
		Assert.Equal(192f, b.position.y);
		Host.Press(KeyCode.RightArrow);
		Host.Seconds(0.7f);
		Host.Release(KeyCode.RightArrow);
		Host.Seconds(0.4f);
		Assert.InRange(b.position.y, 140f, 180f);
		Host.Seconds(0.8f);
		// Moving in once played the door clip once, and moving back out plays it a second time.
		Assert.Equal((132f, 1), (b.position.y, au.played.Count));
		Host.Press(KeyCode.LeftArrow);
		Host.Seconds(1.5f);
		Assert.Equal((192f, 2), (b.position.y, au.played.Count));
	}

	[Fact]
	public void WaterZoneMakesThePlayerSwimWithASplashAndLandMakesHimWalk() {
		Host.NewScene();
		PlatformController pc = World(64);
		Level.Water(100, 32, 50, 100, true);
		TriggerZone water = Level.Water(150, 32, 100, 100);
		Level.Water(250, 32, 50, 100);
		Level.Water(300, 32, 50, 100, true);
		int exits = 0;
		// An exit adds 1 when its second argument is null and 10 otherwise, so a final 1 means
		// exactly one exit, with null.
		water.OnExit += (n, e) => exits += e == null ? 1 : 10;
		Host.Press(KeyCode.RightArrow);
		Host.Seconds(1.2f);
		// In the water zone the player swims: top-down, no gravity, free y movement and no jump.
		// Entering the water emits 50 particles.
		Assert.Equal((true, false, true, false), (pc.isTopDown, pc.useGravity, pc.useYMovement, pc.useJump));
		Assert.Equal(50, pc.transform.Find("ParticleMetaball").GetComponent<ParticleSystem>().emittedCount);
		Host.Seconds(1f);
		Assert.Equal((false, true, false, true), (pc.isTopDown, pc.useGravity, pc.useYMovement, pc.useJump));
		// Land while walking and water while swimming change nothing, and make no sound.
		string played = string.Join(" ", Object.FindObjectOfType<DPSfxManager>().GetComponentsInChildren<AudioSource>().SelectMany(v => v.played).Select(c => c.name));
		// Exactly one clip named sound1 or sound2 is played, then sound13.
		Assert.Matches("^sound[12] sound13$", played);
		Assert.Equal(1, exits);
	}

	[Fact]
	public void TriggerZoneStaysEnteredWhenSetSoAndSleepsOutOfView() {
		Host.NewScene();
		World(64);
		TriggerZone stay = Level.Water(32, 16, 64, 64);
		stay.DesativaQuandoSai = false;
		TriggerZone far = Level.Water(32, 16, 64, 64);
		Level.Obj("Visible", far.transform, 2000, 0).AddComponent<ActivateObjectWhenVisible>();
		int n = 0;
		stay.OnEnter += (p, e) => n += 1;
		stay.OnExit += (p, e) => n += 10;
		far.OnEnter += (p, e) => n += 100;
		Host.Press(KeyCode.RightArrow);
		Host.Seconds(1f);
		// 1 means stay raised OnEnter once and never OnExit. far, whose child with
		// ActivateObjectWhenVisible sits 2000 units away, raised nothing.
		Assert.Equal(1, n);
	}

	[Fact]
	public void TutorialTypesTheControlsIntoTheDialogOnceThenHidesIt() {
		Host.NewScene();
		World(64);
		GameObject zone = Level.Obj("Tutorial", null, 100, 32);
		Level.Entity(zone, "zone", 32, 64);
		zone.AddComponent<Tutorial>();
		MessageMenu mm = Object.FindObjectOfType<MessageMenu>();
		Text text = mm.transform.Find("Text").GetComponent<Text>();
		Animator anim = mm.GetComponent<Animator>();
		CanvasGroup cg = mm.GetComponent<CanvasGroup>();
		string full = "<b>Controls</b>\nMove with LeftArrow, RightArrow, UpArrow, DownArrow\nShoot your Sonic Gun with 'X'\nJump with 'Space'";
		Cursor.visible = false;
		Host.Press(KeyCode.RightArrow);
		Host.Seconds(0.4f);
		Host.Release(KeyCode.RightArrow);
		Host.Seconds(0.4f);
		// After 0.8 s only the start of the text has been typed.
		Assert.StartsWith("<b>Controls</b>\nMove with", text.text);
		Assert.True(text.text.Length < full.Length);
		// While the dialog is shown, the menu got the MenuIn trigger, is interactable, shows the
		// cursor and has its OK button selected.
		Assert.Equal(("MenuIn", true, true, "OK"), (anim.lastTrigger, cg.interactable, Cursor.visible, EventSystem.current.currentSelectedGameObject.name));
		Host.Seconds(1.5f);
		Assert.Equal(full, text.text);
		Host.Seconds(3f);
		// The dialog is hidden again, the cursor is hidden, and nothing is selected.
		Assert.Equal(("MenuOut", false, false), (anim.lastTrigger, cg.interactable, Cursor.visible));
		Assert.Null(EventSystem.current.currentSelectedGameObject);
		Host.Press(KeyCode.LeftArrow);
		Host.Seconds(0.5f);
		Host.Release(KeyCode.LeftArrow);
		Host.Press(KeyCode.RightArrow);
		Host.Seconds(0.5f);
		// Walking out and back into the zone does not show the dialog a second time.
		Assert.Equal("MenuOut", anim.lastTrigger);
	}

	[Fact]
	public void DialogsWaitTheirTurnAndHidingDropsTheOneBeingTyped() {
		Host.NewScene();
		GameManager gm = Level.Services();
		Text text = GameObject.Find("Text").GetComponent<Text>();
		string log = "";
		Host.Frame();
		// A and B are queued. A shows first, and B waits until A has been shown and hidden. The
		// title is wrapped in bold tags and followed by a newline.
		gm.ShowDialog("A", "ab", null, () => log += "a+", () => log += "a-");
		gm.ShowDialog("B", "cd", null, () => log += "b+", () => log += "b-");
		Host.Seconds(1f);
		Assert.Equal(("a+", "<b>A</b>\nab"), (log, text.text));
		Host.Seconds(1.5f);
		Assert.Equal("a+a-b+", log);
		// B is hidden while it is still being typed, and its hide callback never runs.
		gm.HideDialog();
		Host.Seconds(3f);
		Assert.Equal("a+a-b+", log);
		gm.ShowDialog("C", "e", null, null, () => log += "c-");
		Host.Seconds(2.5f);
		// C passes null as its show callback. Its hide callback still runs, and its text stays in
		// the Text field afterwards.
		Assert.Equal(("a+a-b+c-", "<b>C</b>\ne"), (log, text.text));
	}

	[Fact]
	public void BlinkLightFadesAndGrowsItsGlowWhileTheLampShrinks() {
		Host.NewScene();
		Transform lamp = Level.Obj("Lamp").transform;
		Transform img = Level.Obj("sprite", lamp).transform;
		img.gameObject.AddComponent<SpriteRenderer>();
		GameObject glow = Level.Obj("Glow", lamp);
		SpriteRenderer sp = glow.AddComponent<SpriteRenderer>();
		glow.AddComponent<BlinkLight>();
		Host.Seconds(0.52f);
		float lo = 1, hi = 0;
		for (int i = 0; i < 40; i++) {
			Host.Frame();
			float a = sp.color.a;
			lo = Mathf.Min(lo, a);
			hi = Mathf.Max(hi, a);
			// Glow scale is 1 + alpha / 2 and lamp scale is 1.5 - alpha / 2. At alpha 1 the glow
			// is 1.5 and the lamp 1; at alpha 0 they swap.
			Assert.Equal(1 + a / 2, glow.transform.localScale.x, 4);
			Assert.Equal(1.5f - a / 2, img.localScale.x, 4);
		}
		Assert.True(lo < 0.1f && hi > 0.9f);
	}

	[Fact]
	public void TreeSwaysBetweenItsAnglesAndGetsARandomExtraHeight() {
		Host.NewScene();
		RotateTree tree = Level.Obj("Tree").AddComponent<RotateTree>();
		tree.StartScale = new Vector2(2, 3);
		float lo = 0, hi = 0;
		for (int i = 0; i < 60; i++) {
			Host.Frame();
			float z = tree.transform.localEulerAngles.z;
			// Euler z comes back in 0 to 360, so it is mapped to -180 to 180; for example 345
			// becomes -15.
			z = z > 180 ? z - 360 : z;
			lo = Mathf.Min(lo, z);
			hi = Mathf.Max(hi, z);
		}
		Assert.True(lo < -14 && lo >= -15.01f && hi > 14 && hi <= 15.01f);
		// The x scale stays at StartScale.x, and the y scale gets up to 0.1 on top of
		// StartScale.y.
		Assert.Equal(2, tree.transform.localScale.x);
		Assert.InRange(tree.transform.localScale.y, 3f, 3.1f);
	}

	[Fact]
	public void RopeGravityPullsItsBodyDownBeyondGravity() {
		Host.NewScene();
		Rigidbody2D plain = Level.Obj("Plain").AddComponent<Rigidbody2D>();
		GameObject rope = Level.Obj("Rope");
		Rigidbody2D body = rope.AddComponent<Rigidbody2D>();
		rope.AddComponent<RopeGravity>().Scale = 5;
		Host.Seconds(1f);
		// force 5 each 0.02 s step, whatever the frame rate (60 here): 5 units a second more.
		Assert.InRange(plain.velocity.y - body.velocity.y, 4.8f, 5.01f);
	}

	[Fact]
	public void MainMenuQuitsAfterTheFadeAndStartsTheGameThroughTheLoadScreen() {
		Host.NewScene("menu");
		GameManager gm = Level.Services();
		GameObject g = Level.Obj("MainMenu");
		MainMenu menu = g.AddComponent<MainMenu>();
		menu.cg = g.AddComponent<CanvasGroup>();
		Host.Frame();
		menu.EndGame();
		// EndGame stops the menu taking input right away, and the quit comes between 1.9 and 2.1 s
		// later.
		Assert.False(menu.cg.interactable);
		Host.Seconds(1.9f);
		Assert.False(Host.Quit);
		Host.Seconds(0.2f);
		Assert.True(Host.Quit);
		menu.StartGame();
		Host.Seconds(2f);
		// StartGame fades the screen fully in within 2 s, and three frames later the FaseBase
		// scene is active.
		Assert.True(gm.FadeImage.color.a > 0.99f);
		Host.Frame(3);
		Assert.Equal("FaseBase", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void MenuQuitGameFadesThenLoadsTheMenu() {
		Host.NewScene("FaseBase");
		Level.Services();
		MenuQuitGame q = Level.Obj("Quit").AddComponent<MenuQuitGame>();
		Host.Frame();
		q.quit();
		Host.Seconds(1.9f);
		// The menu scene loads only after the fade, between 1.9 s and 10 frames later.
		Assert.Equal("FaseBase", SceneManager.GetActiveScene().name);
		Host.Frame(10);
		Assert.Equal("menu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void EscPausesBehindTheMenuAndEscAgainUnpausesClosingTheControls() {
		Host.NewScene();
		PauseScreenPresentation pp = Level.PauseScreen().GetComponent<PauseScreenPresentation>();
		PauseScreen ps = pp.GetComponent<PauseScreen>();
		Animator menu = pp.PauseUI.GetComponent<Animator>();
		Cursor.visible = false;
		Host.Frame();
		Tap(KeyCode.Escape);
		// Calling ResumeGame right after the Esc leaves the menu in and time at normal speed here.
		// Time then stops within 0.4 s.
		pp.ResumeGame();
		Assert.Equal(("MenuIn", true, true, 1f), (menu.lastTrigger, pp.PauseUI.GetComponent<CanvasGroup>().interactable, Cursor.visible, Time.timeScale));
		Host.Seconds(0.4f);
		Assert.Equal((0f, true), (Time.timeScale, ps.isPaused));
		Tap(KeyCode.Escape);
		Host.Seconds(1f);
		// This second Esc leaves the game paused a second later. The Esc after the controls are
		// shown unpauses it below.
		Assert.True(ps.isPaused);
		pp.ControlsUI.ShowConfigControls();
		pp.PauseUI.OnDisplayControlsFix();
		Tap(KeyCode.Escape);
		Host.Seconds(0.5f);
		Assert.Equal(0f, Time.timeScale);
		Host.Seconds(0.6f);
		// About 1.1 s after that Esc, time runs again, the menu is out, the controls menu is
		// closed and the cursor is hidden.
		Assert.Equal((1f, false, "MenuOut", false, false), (Time.timeScale, ps.isPaused, menu.lastTrigger, pp.ControlsUI.DisplayingControlMenu, Cursor.visible));
	}

	static DPSoundManager SoundManager(params SoundSet[] sets) {
		GameObject g = Level.Obj("Sound");
		// Built inactive so that SoundSets is assigned before the manager's Awake and OnEnable
		// run.
		g.SetActive(false);
		DPSoundManager sm = g.AddComponent<DPSoundManager>();
		sm.SoundSets = sets.ToList();
		g.SetActive(true);
		return sm;
	}

	[Fact]
	public void SoundManagerPlaysASetInTurnLoopsMusicAndFadesItOut() {
		Host.NewScene();
		AudioClip a = Clip("a"), b = Clip("b"), song = Clip("song", 1);
		DPSoundManager sm = SoundManager(new SoundSet { name = "sfx", pan = -0.5f, clips = new List<AudioClip> { a, b } },
			new SoundSet { name = "music", clips = new List<AudioClip> { song } });
		Host.Frame();
		Assert.Equal(sm, DPSoundManager.instance);
		AudioSource sfx = sm.GetSource("sfx"), music = sm.GetSource("music");
		for (int i = 0; i < 3; i++)
			sm.PlaySoundSet("sfx");
		// This set plays its clips in turn and wraps around: a, b, a. The source takes its stereo
		// pan from the set.
		Assert.Equal(new[] { a, b, a }, sfx.played);
		Assert.Equal(-0.5f, sfx.panStereo);
		sm.PlayMusic("music", 0.8f);
		Host.Seconds(2f);
		// The music loops at the volume given to PlayMusic.
		Assert.True(music.isPlaying && music.loop && music.clip == song && music.volume == 0.8f);
		sm.FadeSet("music", 0, 1, true);
		Host.Seconds(0.5f);
		// Fading to 0 over 1 s puts the volume near the midpoint at 0.5 s. At the end the volume
		// is 0, and since the last argument is true, playback stops.
		Assert.InRange(music.volume, 0.3f, 0.5f);
		Host.Seconds(0.6f);
		Assert.Equal((0f, false), (music.volume, music.isPlaying));
	}

	[Fact]
	public void SoundSetsShareClipsByNameAndIgnoreUnknownSets() {
		Host.NewScene();
		AudioClip a = Clip("a"), c = Clip("c");
		DPSoundManager sm = SoundManager(new SoundSet { name = "sfx", clips = new List<AudioClip> { a } },
			new SoundSet { name = "voice", type = SetType.Random, ChangePitch = true, clips = new List<AudioClip> { c } });
		Host.Frame();
		AudioSource voice = sm.GetSource("voice");
		// A set name that does not exist plays nothing.
		sm.PlaySoundSet("none");
		sm.PlaySoundSet("voice", "a");
		sm.PlaySoundSet("voice");
		// Asking for clip "a" by name on the voice set plays a from the sfx set. The voice set's
		// own play gives c, with a random pitch between 0.9 and 1.1.
		Assert.Equal(new[] { a, c }, voice.played);
		Assert.InRange(voice.pitch, 0.9f, 1.1f);
		sm.PlaySoundSet("sfx", new Vector3(5, 6, 0));
		GameObject one = GameObject.Find("One shot audio");
		// A play with a position goes through a "One shot audio" object placed there, which is
		// gone once the 0.1 s clip has ended.
		Assert.Equal(new Vector3(5, 6, 0), one.transform.position);
		Host.Seconds(0.2f);
		Assert.True(one == null);
	}

	[Fact]
	public void SfxVoicesPlayAtARandomPitchAndDropTheClipWhenAllAreBusy() {
		Host.NewScene();
		Level.Services();
		DPSfxManager sfx = Object.FindObjectOfType<DPSfxManager>();
		AudioSource[] voices = sfx.GetComponentsInChildren<AudioSource>();
		AudioClip clip = Clip("hit");
		Host.Frame();
		for (int i = 0; i < 5; i++)
			sfx.Play(clip, 0.5f, 1.5f);
		// Each voice gets exactly one of the five plays, at a pitch within the range given.
		Assert.All(voices, v => Assert.Single(v.played));
		Assert.All(voices, v => Assert.InRange(v.pitch, 0.5f, 1.5f));
		Host.Seconds(0.3f);
		sfx.Play(clip);
		// Once the clips have ended, the next default play goes to the first voice at pitch 1.
		Assert.Equal((2, 1f), (voices[0].played.Count, voices[0].pitch));
	}
}
