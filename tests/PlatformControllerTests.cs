/*
 * Tests for PlatformController walking, falling, jumping through one-way platforms, input locks,
 * knockback, swimming, ledge jump tolerance and wall sliding. Each test builds solid boxes and a
 * player in a fresh scene, holds keys through Host and steps frames. It checks the player's
 * position, its velocity and flags, and the events counted in lambdas.
 */
using UnityEngine;
using Xunit;

// PlatformController on a 16x24 player (feet at y, centred on x) over "level" and "OneWayPlatform"
// boxes, driven by the keys cInput binds to Left, Right, Up, Down and Jump.
public class PlatformControllerTests {
	const KeyCode L = KeyCode.LeftArrow, R = KeyCode.RightArrow, U = KeyCode.UpArrow, D = KeyCode.DownArrow, J = KeyCode.Space;

	/// <summary>
	/// The object is named after its type, so a solid of type level is also named level.
	/// </summary>
	static DPEntity Solid (string type, float x, float y, int w, int h) {
		return Level.Entity(Level.Obj(type, null, x, y), type, w, h);
	}

	static PlatformController Player (float x, float y) {
		return Level.Entity(Level.Obj("player", null, x, y), "player", 16, 24, 8, 0).gameObject.AddComponent<PlatformController>();
	}

	static float X (PlatformController pc) { return pc.transform.position.x; }
	static float Y (PlatformController pc) { return pc.transform.position.y; }

	[Fact]
	public void WalkingTurnsTheFacingAndStopsAtALevelWall () {
		Host.NewScene();
		Solid("level", -200, -16, 400, 16);
		Solid("level", 40, 0, 16, 100);
		var pc = Player(0, 0);
		Host.Press(L);
		Host.Frame(10);
		Assert.Equal(-1, pc.FACING_DIR);
		Assert.True(X(pc) < 0);
		Host.Release(L);
		Host.Press(R);
		Host.Frame(60);
		Assert.Equal(1, pc.FACING_DIR);
		// The wall starts at x 40 and the player is 16 wide and centred, so it stops at 32 with no
		// x velocity.
		Assert.Equal(32f, X(pc));
		Assert.Equal(0f, pc.Velocity.x);
		Assert.Equal(0f, Y(pc));
	}

	[Fact]
	public void FallsOntoLevelJumpsUpThroughAOneWayPlatformAndLandsOnIt_AHeldJumpJumpsOnce () {
		Host.NewScene();
		Solid("level", -200, -16, 400, 16);
		Solid("OneWayPlatform", -50, 30, 100, 8);
		var pc = Player(0, 12);
		int jumps = 0, landings = 0;
		pc.OnJumpAction += () => jumps++;
		pc.OnHitGround += () => landings++;
		Host.Frame(30);
		// The player falls from 12 onto the floor top at 0 and raises OnHitGround once.
		Assert.Equal(0f, Y(pc));
		Assert.True(pc.OnGround);
		Assert.Equal(1, landings);
		Host.Press(J);
		Host.Frame(2);
		Assert.Equal(1, jumps);
		Assert.True(pc.OnJump);
		Host.Frame(60);
		// The jump passes up through the one-way platform, and the player lands on its top at 30 +
		// 8 = 38.
		Assert.Equal(38f, Y(pc));
		Assert.True(pc.OnGround);
		Assert.Equal(2, landings);
		Host.Frame(60);
		// Holding Jump does not jump again. Only releasing it and pressing again starts a second
		// jump.
		Assert.Equal(1, jumps);
		Assert.Equal(38f, Y(pc));
		Host.Release(J);
		Host.Frame(2);
		Host.Press(J);
		Host.Frame(2);
		Assert.Equal(2, jumps);
	}

	[Fact]
	public void TravaAndBloqueioIgnoreInput () {
		Host.NewScene();
		Solid("level", -200, -16, 400, 16);
		var pc = Player(0, 0);
		int jumps = 0;
		pc.OnJumpAction += () => jumps++;
		// With Trava set, neither walking nor jumping happens. With Bloqueio set, walking still
		// does not happen. Once both are cleared, the held Right moves the player.
		pc.Trava = true;
		Host.Press(R);
		Host.Press(J);
		Host.Frame(30);
		Assert.Equal(0f, X(pc));
		Assert.Equal(0f, Y(pc));
		Assert.Equal(0, jumps);
		Host.Release(J);
		pc.Trava = false;
		pc.Bloqueio = true;
		Host.Frame(30);
		Assert.Equal(0f, X(pc));
		pc.Bloqueio = false;
		Host.Frame(10);
		Assert.True(X(pc) > 0);
	}

	[Fact]
	public void KnockbackPushesItsWayAndIgnoresInputForItsDuration () {
		Host.NewScene();
		Solid("level", -500, -16, 1000, 16);
		var pc = Player(0, 0);
		Host.Press(R);
		Host.Frame(30);
		float x0 = X(pc);
		pc.DoKnockback(true, 0.2f, 4, 0);
		// Knockback with the first argument true sets x velocity to -4, and 0 in y here.
		Assert.Equal(-4f, pc.Velocity.x);
		Assert.Equal(0f, pc.Velocity.y);
		Host.Frame(6);
		Assert.Equal(-4f, pc.Velocity.x);
		Assert.True(X(pc) < x0);
		Host.Frame(24);
		// After the 0.2 s knockback, the held Right takes over again.
		Assert.True(pc.Velocity.x > 0);
		pc.DoKnockback(false, 0.1f, 2, 6);
		Host.Frame(2);
		Assert.True(Y(pc) > 0);
		// This knockback lifts the player and sets x velocity to +2.
		Assert.Equal(2f, pc.Velocity.x);
	}

	[Fact]
	public void SwimmingMovesWithUpAndDownWithoutGravityOrJump () {
		Host.NewScene();
		Solid("level", -200, 44, 400, 16);
		var pc = Player(0, 100);
		pc.isTopDown = true;
		pc.useGravity = false;
		pc.useYMovement = true;
		pc.useJump = false;
		Host.Frame(30);
		// With no gravity the player floats at 100.
		Assert.Equal(100f, Y(pc));
		Host.Press(U);
		Host.Frame(20);
		Assert.True(Y(pc) > 100);
		Host.Release(U);
		Host.Press(D);
		Host.Frame(60);
		// The solid's top is at 44 + 16 = 60, so swimming down stops there, and Jump does nothing.
		Assert.Equal(60f, Y(pc));
		Host.Release(D);
		Host.Press(J);
		Host.Frame(20);
		Assert.Equal(60f, Y(pc));
	}

	// Walks right off a ledge at x = 0, then presses Jump after `wait` more frames.
	static PlatformController OffTheLedge (int wait, out int toleras, out int jumps) {
		Host.NewScene();
		Solid("level", -200, -16, 200, 16);
		var pc = Player(-20, 0);
		int t = 0, j = 0;
		pc.OnJumpTolera += () => t++;
		pc.OnJumpAction += () => j++;
		Host.Frame(2);
		Host.Press(R);
		// Holding Right until the player has walked off the ledge.
		while (pc.OnGround)
			Host.Frame();
		Host.Frame(wait);
		Host.Press(J);
		Host.Frame(3);
		toleras = t;
		jumps = j;
		return pc;
	}

	[Fact]
	public void AJumpJustAfterLeavingALedgeStillJumpsAndRaisesOnJumpTolera () {
		int toleras, jumps;
		var pc = OffTheLedge(0, out toleras, out jumps);
		// A jump pressed right after leaving the ledge is still taken and raises OnJumpTolera.
		// After 20 frames it is ignored and the player keeps falling.
		Assert.Equal(1, toleras);
		Assert.Equal(1, jumps);
		Assert.True(pc.Velocity.y > 0);
		pc = OffTheLedge(20, out toleras, out jumps);
		Assert.Equal(0, toleras);
		Assert.Equal(0, jumps);
		Assert.True(pc.Velocity.y < 0);
	}

	[Fact]
	public void FallingAgainstAWallSlidesAndJumpAwayRaisesOnWallJumpAction () {
		Host.NewScene();
		Solid("level", 40, -300, 16, 600);
		var pc = Player(32, 200);
		int slides = 0, slideDir = 0, wallJumps = 0, wallDir = 0;
		pc.OnSliding += d => { slides++; slideDir = d; };
		pc.OnWallJumpAction += d => { wallJumps++; wallDir = d; };
		Host.Press(R);
		Host.Frame(30);
		// Falling with Right held against the wall raises OnSliding on most frames with direction
		// 1, and the fall speed is held at -1.
		Assert.True(slides > 20);
		Assert.Equal(1, slideDir);
		Assert.Equal(-1f, pc.Velocity.y);
		Assert.Equal(0, wallJumps);
		Host.Press(J);
		Host.Frame(3);
		Assert.Equal(1, wallJumps);
		Assert.Equal(1, wallDir);
		Assert.Equal(-1, pc.FACING_DIR);
		// The wall jump is reported with the wall's direction 1, turns the player to face left and
		// sends it left and up.
		Assert.True(X(pc) < 32 && pc.Velocity.y > 0);
	}
}
