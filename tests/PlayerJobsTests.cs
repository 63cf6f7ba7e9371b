/*
 * Tests the player's scripts by driving them frame by frame through Host, which holds and releases
 * keys, moves the mouse, steps frames or seconds and exposes state such as labels and played
 * sounds. Each test starts a new scene and builds the level, either through Landed or directly,
 * then asserts on positions, velocities, events, animator states and UI. A pressed key stays held
 * until it is released, so each test's order of Press, Frame and Release calls decides what the
 * scripts see. Several checks only pass if a fresh press follows a release.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

// The player's scripts on the level of example/Level.cs: "Player" with all its scripts lands at (64, 32) on
// the floor (top y 32), the checkpoint stands at 112, water from x 720. cInput's default keys: arrows, Jump = Space,
// Use = X, Action = Mouse0, Change = Tab.
public class PlayerJobsTests {
	const KeyCode L = KeyCode.LeftArrow, R = KeyCode.RightArrow, U = KeyCode.UpArrow, J = KeyCode.Space, Use = KeyCode.X;

	/// <summary>
	/// Runs 15 frames after building the level so the player has fallen onto the floor before any
	/// test input. The first test's OnGround and (64, 32) checks depend on this settle time.
	/// </summary>
	static PlatformController Landed() {
		PlatformController pc = Level.Build();
		Host.Frame(15);
		return pc;
	}

	/* An entity of that type w by h, centred on x, its bottom at y */
	static DPEntity Box(string type, float x, float y, int w, int h) {
		// The integer division rounds an odd width down, so a width of 15 gives an offset of 7.
		return Level.Entity(Level.Obj(type, null, x, y), type, w, h, w / 2, 0);
	}

	/// <summary>
	/// The enemy gets an Animator because tests read its "Hurt" trigger. The returned component
	/// lets callers change HurtDamage.
	/// </summary>
	static EnemyHurtPlayer Enemy(float x, float y) {
		DPEntity e = Box("enemy", x, y, 16, 16);
		e.gameObject.AddComponent<Animator>();
		EnemyHurtPlayer ehp = e.gameObject.AddComponent<EnemyHurtPlayer>();
		ehp.parent = e;
		return ehp;
	}

	static float X(Component c) { return c.transform.position.x; }
	static float Y(Component c) { return c.transform.position.y; }

	/// <summary>
	/// Steps one frame at a time and keeps the highest y seen, starting from the current y. A body
	/// that never rises returns its start height, and frames 0 runs no frame.
	/// </summary>
	static float Peak(Component c, int frames) {
		float top = Y(c);
		for (int i = 0; i < frames; i++) {
			Host.Frame();
			top = Mathf.Max(top, Y(c));
		}
		return top;
	}

	/* A short press of Left: the player turns and stops */
	static void FaceLeft() {
		Host.Press(L);
		Host.Frame(2);
		Host.Release(L);
		Host.Frame(20);
	}

	/// <summary>
	/// Find gives null for a wrong path, so a typo fails with a NullReferenceException rather than
	/// an assertion.
	/// </summary>
	static ParticleSystem Particles(Component pc, string path) {
		return pc.transform.Find(path).GetComponent<ParticleSystem>();
	}

	[Fact]
	public void WalksJumpsLandsAndSwimsThroughTheLevel() {
		Host.NewScene();
		PlatformController pc = Landed();
		int jumps = 0, landings = 0;
		// The handlers are attached after Landed, so the landing from the initial fall is not
		// counted.
		pc.OnJumpAction += () => jumps++;
		pc.OnHitGround += () => landings++;
		Assert.True(pc.OnGround);
		Assert.Equal(new Vector3(64, 32, 0), pc.transform.position);
		Host.Press(R);
		Host.Frame(20);
		Assert.True(X(pc) > 80 && pc.FACING_DIR == 1);
		Host.Press(J);
		// The peak is taken while Right is still held, and it must rise more than 38 above the
		// floor at 32.
		Assert.True(Peak(pc, 30) > 70);
		Host.Frame(30);
		// After 60 frames the player is back at exactly 32, with one jump and one landing.
		Assert.Equal((1, 1, 32f), (jumps, landings, Y(pc)));
		Host.Seconds(5);
		// Five seconds of walking right reach the water past 720, where the controller switches to
		// top-down movement without gravity.
		Assert.True(pc.isTopDown && !pc.useGravity && X(pc) > 720);
		Host.Release(R);
		Host.Press(U);
		Host.Frame(20);
		Assert.True(Y(pc) > 50);
		Host.Release(U);
		Host.Frame(20);
		float y = Y(pc);
		Host.Frame(30);
		// With no key held in the water, y stays the same over 30 frames, so the player does not
		// sink.
		Assert.Equal(y, Y(pc));
	}

	[Fact]
	public void UseAttacksOnTheFacingSideLungesAndChainsTheCombo() {
		Host.NewScene();
		PlatformController pc = Landed();
		pc.GetComponent<PlayerShoot>().enabled = false;   // Use shoots too: off, so that only the attack hits
		PlayerAttack pa = Level.Melee(pc);
		pa.MaxCombos = 2;
		EnemyLife enemy = Box("enemy", 96, 32, 16, 16).gameObject.AddComponent<EnemyLife>();
		GameObject right = pc.transform.Find("AttackHitBoxesR").gameObject, left = pc.transform.Find("AttackHitBoxesL").gameObject;
		Host.Frame();
		Assert.False(right.activeSelf || left.activeSelf);
		Host.Press(Use);
		Host.Frame(9);   // 0.15 s: the hitbox phase (0.1 to 0.4 s), the lunge (0.1 to 0.2 s)
		Assert.True(pc.Bloqueio && right.activeSelf && !left.activeSelf);
		// The lunge has set x velocity to 2 and the single hit has left the enemy with 2 hit
		// points.
		Assert.Equal((2f, 2), (pc.Velocity.x, enemy.HitPointsCurrent));
		Host.Release(Use);
		Host.Frame(17);   // 0.43 s: the window where a fresh press chains the next hit
		Assert.False(right.activeSelf || pc.Bloqueio);
		Host.Press(Use);
		Host.Frame(9);
		// A press inside the window chains the next hit: the lunge grows to 4 and the enemy drops
		// to 1.
		Assert.Equal((4f, 1, 1), (pc.Velocity.x, enemy.HitPointsCurrent, pa.AttackNum));
		Host.Seconds(1);
		// A second later the attack flag is cleared and the right hitboxes are closed.
		Assert.False(pa.atacando || right.activeSelf);
	}

	[Fact]
	public void FacingLeftOpensTheLeftHitboxesAndAHeldUseAttacksOnce() {
		Host.NewScene();
		PlatformController pc = Landed();
		pc.GetComponent<PlayerShoot>().enabled = false;
		int attacks = 0;
		// The attack number passed to OnAttack is ignored here; only the count matters.
		Level.Melee(pc).OnAttack += n => attacks++;
		FaceLeft();
		Host.Press(Use);
		Host.Frame(9);
		Assert.True(pc.transform.Find("AttackHitBoxesL").gameObject.activeSelf);
		Assert.False(pc.transform.Find("AttackHitBoxesR").gameObject.activeSelf);
		// The lunge goes left, so x velocity is -2.
		Assert.Equal(-2f, pc.Velocity.x);
		// Holding Use for two seconds still gives one attack. The release followed by a fresh
		// press is what starts the second.
		Host.Seconds(2);
		Assert.Equal(1, attacks);
		Host.Release(Use);
		Host.Frame(2);
		Host.Press(Use);
		Host.Frame(2);
		Assert.Equal(2, attacks);
	}

	[Fact]
	public void UseShootsAPooledBulletThatFliesAndIsRecycled() {
		Host.NewScene();
		// Seeding Unity's random generator makes the shot's random choices repeat from run to run.
		Random.InitState(1);
		PlatformController pc = Landed();
		PlayerShoot shoot = pc.GetComponent<PlayerShoot>();
		FaceLeft();
		Host.Press(Use);
		Host.Frame(2);
		WaveBullet b = Assert.Single(Object.FindObjectsOfType<WaveBullet>());
		// Compared to one decimal place, so the charge is 0.9 after a single shot.
		Assert.Equal(0.9f, shoot.CurrentCharge, 1);
		// Shooting left pushes the player right with x velocity 1.
		Assert.Equal(1f, pc.Velocity.x);
		float x = X(b);
		bool shaken = false;
		// Any frame whose camera localPosition leaves the rest position (0, 0, -10) counts as
		// shake. The bullet must also travel more than 30 units left.
		for (int i = 0; i < 6; i++) {
			Host.Frame();
			shaken |= Camera.main.transform.localPosition != new Vector3(0, 0, -10);
		}
		Assert.True(shaken && X(b) < x - 30);
		Host.Release(Use);
		Host.Seconds(1);
		// One second after the shot the bullet object has been deactivated.
		Assert.False(b.gameObject.activeSelf);
		Host.Press(Use);
		Host.Frame(2);
		// Assert.Same shows the second shot reuses the deactivated bullet instead of creating
		// another.
		Assert.Same(b, Assert.Single(Object.FindObjectsOfType<WaveBullet>()));
	}

	[Fact]
	public void ShotsFollowTheFireRateAndStopWhenTheChargeRunsOut() {
		Host.NewScene();
		PlatformController pc = Landed();
		PlayerShoot shoot = pc.GetComponent<PlayerShoot>();
		int shots = 0;
		shoot.OnShoot += () => shots++;
		FaceLeft();
		Host.Press(Use);
		Host.Seconds(1.1f);
		// At the default rate, 1.1 s of holding Use gives 3 shots.
		Assert.Equal(3, shots);
		shoot.ChargeRecover = 0;   // the inspector's tuning: no refill, a shot every 2 frames
		shoot.fireRate = 60;
		Host.Seconds(1);
		// With no refill and fireRate 60, nine more shots fit before CurrentCharge falls below
		// ShootCost.
		Assert.Equal(3 + 9, shots);
		Assert.True(shoot.CurrentCharge < shoot.ShootCost);
		// The attack bar shows the raw charge, and its fill is red at this point.
		Assert.Equal(shoot.CurrentCharge, pc.GetComponent<PlayerUI>().attackBar.value);
		Assert.Equal(Color.red, pc.GetComponent<PlayerUI>().attackBar.transform.Find("Fill Area/Fill").GetComponent<Image>().color);
	}

	[Fact]
	public void AnEnemyHurtsAndKnocksBackOncePerCooldownAndAHazardKills() {
		Host.NewScene();
		PlatformController pc = Landed();
		PlayerLife life = pc.GetComponent<PlayerLife>();
		int hits = 0, deaths = 0;
		life.OnPlayerHit += () => hits++;
		life.OnPlayerDeath += () => deaths++;
		// The enemy at x 76 overlaps the player at 64 at once.
		Animator hurt = Enemy(76, 32).GetComponent<Animator>();
		Host.Frame(2);
		Assert.Equal((1, 9), (hits, life.HitPointsCurrent));
		Assert.True(hurt.WasTriggered("Hurt"));
		// The hit knocks the player back with x velocity -3 and lifts it off the floor.
		Assert.True(pc.Velocity.x == -3 && Y(pc) > 32);
		Host.Seconds(1);
		// No second hit lands during the following second, although the knockback has carried the
		// player past x 40.
		Assert.Equal(1, hits);
		Assert.True(X(pc) < 40);
		Host.Press(R);
		Host.Seconds(1);
		// After walking back into the enemy, the player is hit again and has 8 hit points.
		Assert.Equal((2, 8), (hits, life.HitPointsCurrent));
		Host.Release(R);
		// The hazard is placed under the player's current position, so it touches at once.
		Box("hazard", X(pc), Y(pc), 16, 8);
		Host.Frame(10);   // still on the hazard: one death (PlayerUI's death sequence now runs)
		// The death takes one life and leaves LifeCurrent at 9.
		Assert.Equal((1, 9), (deaths, life.LifeCurrent));
		Assert.True(pc.Trava);
	}

	[Fact]
	public void ADeadlyHitOnTheLastLifeLeavesThePlayerLockedWithoutLives() {
		Host.NewScene();
		PlatformController pc = Landed();
		PlayerLife life = pc.GetComponent<PlayerLife>();
		// LifeCurrent 0 makes this the last life.
		life.LifeCurrent = 0;
		int deaths = 0, without = 0;
		life.OnPlayerDeath += () => deaths++;
		life.OnPlayerWithoutLives += () => without++;
		Enemy(76, 32).HurtDamage = 15;   // overkill: 10 hit points left
		Host.Frame(2);
		// Dying on the last life drops LifeCurrent to -1 and fires both the death and the
		// without-lives event once.
		Assert.Equal((0, -1, 1, 1), (life.HitPointsCurrent, life.LifeCurrent, deaths, without));
		Assert.True(pc.Trava);
	}

	[Fact]
	public void TouchingTheCheckpointSavesItAndTheRespawnPutsThePlayerThere() {
		Host.NewScene();
		PlatformController pc = Landed();
		CheckPointPlayer cp = pc.GetComponent<CheckPointPlayer>();
		int enter = 0, stay = 0, exit = 0;
		cp.OnCheckpointEnter += e => enter++;
		cp.OnCheckpointStay += e => stay++;
		cp.OnCheckpointExit += e => exit++;
		Host.Press(R);
		Host.Seconds(1);
		Host.Release(R);
		// One second of walking right passes the checkpoint at 112. Enter and exit fire once each,
		// and stay fires while inside.
		Assert.Equal("Checkpoint", cp.savedCheckpoint.name);
		Assert.True(enter == 1 && stay > 0 && exit == 1);
		pc.GetComponent<PlayerLife>().PlayerDeathTouch();   // as PlayerDieOnPaintover kills
		// At 3.9 s the player is still locked where it died. By 4.1 s it is unlocked and back at
		// the checkpoint.
		Host.Seconds(3.9f);
		Assert.True(pc.Trava && X(pc) > 150);
		Host.Seconds(0.2f);
		Assert.False(pc.Trava);
		Assert.InRange(X(pc), 112, 114);
		// The respawn does not fire OnCheckpointEnter again.
		Assert.Equal(1, enter);
		Animator a = cp.savedCheckpoint.GetComponent<Animator>();
		Animator b = Level.Checkpoint(160, 32).GetComponent<Animator>();
		Host.Press(R);
		Host.Seconds(1);
		// Walking into the new checkpoint at 160 marks it "ativo" and the saved one "desativo".
		Assert.Equal(("desativo", "ativo"), (a.currentState, b.currentState));
	}

	/// <summary>
	/// Drags with Mouse0 held, in steps of 4, two frames per point. From 30 to 100 the points are
	/// 30, 34, up to 98, which is 18 points, since 102 is past the end.
	/// </summary>
	static void Stroke(float x0, float x1, float y) {
		Host.MousePosition = Level.ToScreen(x0, y);
		Host.Frame(2);
		Host.Press(KeyCode.Mouse0);
		for (float x = x0; x <= x1; x += 4) {
			Host.MousePosition = Level.ToScreen(x, y);
			Host.Frame(2);
		}
		Host.Release(KeyCode.Mouse0);
		Host.Frame();
	}

	[Fact]
	public void PaintOverThePlayerKillsItUntilItRespawns() {
		Host.NewScene();
		PlatformController pc = Landed();
		pc.gameObject.AddComponent<PlayerDieOnPaintover>();
		// The paint surface covers the player's spot, so a stroke at y 40 across x 30 to 100
		// passes over it.
		Level.PaintSurface(16, 32, 96, 64, Camera.main);
		int deaths = 0;
		pc.GetComponent<PlayerLife>().OnPlayerDeathTouch += () => deaths++;
		Stroke(30, 100, 40);
		Assert.Equal(1, deaths);
		Assert.True(pc.Trava);
		Host.Seconds(4.1f);
		Assert.False(pc.Trava);
		// After 4.1 s the player is unlocked and the death count has not grown while waiting.
		Assert.Equal(1, deaths);
		Stroke(30, 100, 40);
		Assert.Equal(2, deaths);
	}

	[Fact]
	public void LandingOnAStompHitboxBouncesHigherWithJumpHeldAndHigherOnACoil() {
		Host.NewScene();
		PlatformController pc = Landed();
		EnemyLife enemy = Box("StompHitbox", 64, 24, 16, 8).gameObject.AddComponent<EnemyLife>();
		int stomps = 0;
		pc.GetComponent<PlayerStomp>().OnStomp += () => stomps++;
		// Waits until OnStomp fires, capped at frame 2000 so a missing stomp ends the wait instead
		// of looping forever. It then returns the peak over 40 frames.
		System.Func<float> bounce = () => {
			int n = stomps;
			while (stomps == n && Time.frameCount < 2000)
				Host.Frame();
			return Peak(pc, 40);
		};
		float top = bounce();
		Assert.Equal((1, 2), (stomps, enemy.HitPointsCurrent));
		Assert.InRange(top, 120, 135);
		Host.Press(J);
		top = bounce();
		// Holding Jump during the stomp roughly doubles the bounce, from 120 to 135 up to 240 to
		// 260.
		Assert.InRange(top, 240, 260);
		Object.Destroy(enemy.gameObject);
		Animator coil = Box("StompHitbox", 64, 24, 16, 8).gameObject.AddComponent<Animator>();
		coil.gameObject.AddComponent<PlatformCoil>().CoilSpeed = 12;
		Host.Release(J);
		top = bounce();
		Assert.True(coil.WasTriggered("stomp"));
		// With CoilSpeed 12 and Jump released, the coil bounce lands between the two, 160 to 180.
		Assert.InRange(top, 160, 180);
	}

	[Fact]
	public void TheAnimatorStateFollowsThePlayerWithStretchAndSquash() {
		Host.NewScene();
		PlatformController pc = Landed();
		// Water is placed so that walking left later reaches swimming states.
		Level.Water(-100, 32, 100, 200);
		Animator anim = pc.transform.Find("sprite/PlayerSprite").GetComponent<Animator>();
		Transform sprite = anim.transform;
		Host.Frame();
		Assert.Equal("stand", anim.currentState);
		Host.Press(R);
		Host.Frame(10);
		Assert.Equal("walk", anim.currentState);
		Host.Press(J);
		Host.Frame(2);
		// Two frames after takeoff the sprite is stretched taller than 1.
		Assert.True(sprite.localScale.y > 1);
		Host.Frame(20);
		Assert.Equal("down", anim.currentState);
		while (!pc.OnGround)
			Host.Frame();
		Host.Frame(3);
		// Three frames after landing it is squashed below 1.
		Assert.True(sprite.localScale.y < 1);
		Host.Release(R);
		Host.Release(J);
		Host.Press(L);
		Host.Seconds(1.5f);
		Assert.Equal("swimWalk", anim.currentState);
		Host.Release(L);
		Host.Seconds(1);
		Assert.Equal("swimStand", anim.currentState);
		Host.Press(Use);
		Host.Frame(2);
		Assert.Equal("attack", anim.currentState);
		Host.Release(Use);
		Host.Seconds(1);
		Enemy(X(pc) + 12, Y(pc));
		Host.Frame(2);
		Assert.Equal("hit", anim.currentState);
		Box("hazard", X(pc), Y(pc), 16, 8);
		Host.Frame(2);
		Assert.Equal("death", anim.currentState);
		// past PlayerUI's reload: the respawn brings the states back
		pc.GetComponent<PlayerUI>().StopAllCoroutines();
		// The death lowered the time scale, so it is set back to 1 before the respawn wait.
		Time.timeScale = 1;
		Host.Seconds(4.1f);
		Assert.Equal("swimStand", anim.currentState);   // at the checkpoint, still swimming
	}

	[Fact]
	public void PlayerInvertSpriteMirrorsTheSpriteToTheFacing() {
		Host.NewScene();
		PlatformController pc = Landed();
		Transform sprite = pc.transform.Find("sprite");
		sprite.gameObject.AddComponent<PlayerInvertSprite>();
		Host.Frame();
		Assert.Equal(Vector3.one, sprite.localScale);
		Host.Press(L);
		Host.Frame(3);
		Host.Release(L);
		Host.Frame(3);
		// After turning left the sprite's x scale is -1. Turning right restores Vector3.one.
		Assert.Equal(new Vector3(-1, 1, 1), sprite.localScale);
		Host.Press(R);
		Host.Frame(3);
		Assert.Equal(Vector3.one, sprite.localScale);
	}

	[Fact]
	public void JumpsAndShotsPlayTheirSoundsThroughTheSfxManager() {
		Host.NewScene();
		PlatformController pc = Landed();
		AudioSource[] voices = Object.FindObjectOfType<DPSfxManager>().GetComponentsInChildren<AudioSource>();
		Host.Press(J);
		Host.Frame(2);
		// Assert.Single requires exactly one clip played across all voices after the jump.
		Assert.Contains(Assert.Single(voices.SelectMany(v => v.played)).name, new[] { "sound10", "sound11" });
		Host.Press(Use);
		Host.Frame(2);
		Assert.Contains(voices.SelectMany(v => v.played).Last().name, new[] { "sound17", "sound18", "sound19" });
	}

	[Fact]
	public void HitsHideLifeIconsAndDeathSlowsFlashesFadesAndReloadsFaseBase() {
		Host.NewScene();
		PlatformController pc = Landed();
		List<string> loaded = new List<string>();
		SceneManager.sceneLoaded += (s, m) => loaded.Add(s.name);
		UIPlayerLife bar = pc.GetComponent<PlayerUI>().lifeBar;
		Enemy(76, 32);
		Host.Frame(20);
		// One hit hides the last life icon, index 9, while index 8 stays opaque.
		Assert.Equal((1f, 0f), (bar.sprites[8].color.a, bar.sprites[9].color.a));
		Box("hazard", X(pc), Y(pc), 16, 8);
		Host.Frame(2);
		// Death slows time to 0.2 and flashes the fade image red.
		Assert.Equal(0.2f, Time.timeScale);
		Image fade = GameManager.Instance.FadeImage;
		Assert.True(fade.color.r == 1 && fade.color.a > 0.5f);
		Material bw = GameManager.Instance.CameraEffectMaterial;
		Host.Seconds(5.5f);
		Assert.True(fade.color == new Color(0, 0, 0, fade.color.a) && fade.color.a > 0.8f);
		Assert.Equal(1f, bw.GetFloat("_BWMix"));
		// After 5.5 s the fade is nearly opaque black and the camera material is fully black and
		// white, but no scene has loaded yet.
		Assert.Empty(loaded);
		Host.Seconds(1);
		// One more second loads LoadScreen and then FaseBase, and restores the time scale to 1.
		Assert.Equal(new[] { "LoadScreen", "FaseBase" }, loaded);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PlayerMetricsCalcShowsTheLastJumpInItsLabel() {
		Host.NewScene();
		PlatformController pc = Landed();
		pc.gameObject.AddComponent<PlayerMetricsCalc>();
		Host.Frame();
		Host.Press(J);
		float top = Peak(pc, 60);
		string label = Host.Labels.Single(l => l.StartsWith("Status: "));
		Assert.StartsWith("Status: Tempo de queda: 0.", label);
		// The height is the peak minus the floor at 32, formatted by float's default ToString. The
		// distance is 0 because the jump goes straight up.
		Assert.EndsWith("\nAltura Maxima:" + (top - 32) + "\nDistancia do pulo:0", label);
	}

	[Fact]
	public void WalkParticlesEmitForWalkJumpLandingSlideWallJumpAndWater() {
		Host.NewScene();
		PlatformController pc = Landed();
		// The floor piece at x 120 serves as the wall that the player slides on and wall-jumps
		// from.
		Level.Floor(120, 32, 16, 300);
		Level.Water(-100, 32, 100, 200);
		// The landing from the initial fall already emitted 10 ground particles.
		Assert.Equal(10, Particles(pc, "particles/GroundParticles1").emittedCount);
		Host.Press(R);
		Host.Frame(10);
		Assert.True(Particles(pc, "particles/WalkParticles").enableEmission);
		Host.Press(J);
		Host.Frame(20);
		Assert.Equal(10, Particles(pc, "particles/JumpParticles").emittedCount);
		Assert.False(Particles(pc, "particles/WalkParticles").enableEmission);
		Host.Release(J);
		Host.Frame(10);
		Assert.True(Particles(pc, "particles/SlideParticles2").emittedCount > 0);
		Host.Press(J);
		Host.Frame(3);
		Assert.Equal(10, Particles(pc, "particles/WalljumpParticles2").emittedCount);
		Host.Release(R);
		Host.Release(J);
		Host.Frame(60);
		// The landing after the wall jump brings GroundParticles2 to 20.
		Assert.Equal(20, Particles(pc, "particles/GroundParticles2").emittedCount);
		Host.Press(L);
		Host.Seconds(1);
		Assert.Equal(50, Particles(pc, "ParticleMetaball").emittedCount);
		Assert.True(Particles(pc, "ParticleSwim").enableEmission);
	}

	[Fact]
	public void SwapPlayersSwitchesPlayerAndModeAndPauseLocksBoth() {
		Host.NewScene();
		// The second player starts at (300, 48) away from the first.
		PlatformController p1 = Level.Build(), p2 = Level.Player(new Vector3(300, 48, 0));
		SwapPlayers sw = Level.Obj("SwapPlayers").AddComponent<SwapPlayers>();
		sw.player1Controller = p1;
		sw.player2Controller = p2;
		sw.player1Cursor = sw.player2Cursor = Object.FindObjectOfType<MouseCursorJoystick>();
		sw.player1Inventory = Level.Obj("Inventory1").AddComponent<InventoryMenu>();
		sw.player2Inventory = Level.Obj("Inventory2").AddComponent<InventoryMenu>();
		Host.Frame(15);
		// At first only player 1 can move; player 2 is locked.
		Assert.True(!p1.Trava && p2.Trava);
		Host.Press(KeyCode.Tab);
		Host.Frame();
		Host.Press(R);
		Host.Frame(10);
		// Tab gives control to player 2. Right then moves it while player 1 stays at 64.
		Assert.True(p1.Trava && !p2.Trava && sw.currentPlayer == CurrentPlayer.Player2);
		Assert.True(X(p1) == 64 && X(p2) > 300);
		Host.Release(R);
		Host.Press(KeyCode.CapsLock);
		Host.Press(KeyCode.D);
		Host.Frame(20);
		Assert.True(sw.controlMode == ControlMode.TwoPlayers && !p1.Trava && !p2.Trava);
		// With CapsLock and D held the mode becomes TwoPlayers. D moves player 2 right while
		// player 1 stays put.
		Assert.True(X(p1) == 64 && p2.Velocity.x > 0);
		Host.Release(KeyCode.Tab);
		Host.Frame();
		Host.Press(KeyCode.Tab);
		Host.Frame();
		// In two-player mode, a fresh Tab leaves currentPlayer at Player2 and both players
		// unlocked.
		Assert.True(sw.currentPlayer == CurrentPlayer.Player2 && !p1.Trava && !p2.Trava);
		Host.Press(KeyCode.Escape);
		Host.Frame();
		// Escape locks both players. A second press after release unlocks both again.
		Assert.True(p1.Trava && p2.Trava);
		Host.Release(KeyCode.Escape);
		Host.Seconds(1.5f);
		Host.Press(KeyCode.Escape);
		Host.Seconds(1.2f);
		Assert.True(!p1.Trava && !p2.Trava);
	}
}
