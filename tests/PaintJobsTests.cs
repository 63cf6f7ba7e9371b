/*
 * Each test drives the example level through Host: it starts a fresh scene, builds parts with
 * Level, places the mouse in world units through Level.ToScreen, presses and releases keys, runs
 * frames or seconds, then checks masks, the paint texture, cursor positions, event strings or
 * PaintAmount. Mouse, Stroke and Level1 are the shared path: Level1 builds and settles, Stroke
 * paints. Host's state is global, so each test opens with Host.NewScene and settings such as
 * FrameTime are set before the frames they affect.
 */
using UnityEngine;
using Xunit;

// The painting jobs on the example level's parts (Level.cs): the camera rig's MouseCursorJoystick
// steered by the mouse (screen pixels) or the stick (keys of MiraX/MiraY), the player's PlayerPaint,
// and a 128x128 MousePaintNew surface painted while Action (left mouse button) is held.
public class PaintJobsTests {
	/* Puts the mouse over a world point, through the main camera */
	static void Mouse(float x, float y) {
		Host.MousePosition = Level.ToScreen(x, y);
	}

	/* Holds Action while the mouse goes in n frames from (x0, y0) to (x1, y1), in the surface's pixels */
	static void Stroke(MousePaintNew mp, float x0, float y0, float x1, float y1, int n = 10) {
		Vector3 o = mp.transform.position;
		Mouse(o.x + x0, o.y + y0);
		// Two frames with Action still up, so the cursor is already over the start point when the
		// stroke begins.
		Host.Frame(2);
		Host.Press(KeyCode.Mouse0);
		// i runs 0..n, giving n + 1 painting frames; with the default n = 10, a stroke from x 10
		// to 110 moves 10 pixels a frame.
		for (int i = 0; i <= n; i++) {
			Mouse(o.x + x0 + (x1 - x0) * i / n, o.y + y0 + (y1 - y0) * i / n);
			Host.Frame();
		}
		Host.Release(KeyCode.Mouse0);
		// One frame after the release so the end of the stroke is handled before the test asserts.
		Host.Frame();
	}

	/* The example level, settled (set up before its first frame); its paint surface (at 460, 120) and the player's PlayerPaint */
	static MousePaintNew Level1(out PlayerPaint pp, System.Action<MousePaintNew> setup = null) {
		Host.NewScene();
		pp = Level.Build().GetComponent<PlayerPaint>();
		MousePaintNew mp = Object.FindObjectOfType<MousePaintNew>();
		// Runs before Host.Seconds, so fields set here are in place when the components get their
		// first frame.
		setup?.Invoke(mp);
		Host.Seconds(1);
		return mp;
	}

	[Fact]
	public void CursorFollowsStickAndMouseStaysInViewAndResets() {
		Host.NewScene();
		Host.FrameTime = 0.02f; // one fixed step a frame: the cursor reads its keys in FixedUpdate
		Camera cam = Level.CameraRig(Level.Obj("Target", null, 320, 168).transform);
		MouseCursorJoystick mcj = cam.GetComponent<MouseCursorJoystick>();
		Host.Seconds(1); // the rig settles near its target; the view is 640x360 around it
		Vector3 c = cam.transform.position;
		System.Func<float, float, Vector3> at = (x, y) => new Vector3(c.x + x, c.y + y, 0);
		// (0, 32) from the rig's center is the cursor's starting and reset position.
		Assert.Equal(at(0, 32), mcj.MousePos());
		Mouse(c.x - 20, c.y - 80);
		Host.Frame();
		Assert.Equal(at(-20, -80), mcj.MousePos());
		Mouse(c.x + 900, c.y + 500);
		Host.Frame();
		// The point is 900x500 off center; the cursor stops at the view's edge, half of 640x360.
		Assert.Equal(at(320, 180), mcj.MousePos());
		Host.Press(KeyCode.J);
		Host.Frame(10);
		// J is MiraX's negative key; ten frames move it 40 units, 4 a frame, from 320 to 280.
		Assert.Equal(at(280, 180), mcj.MousePos());
		Host.Release(KeyCode.J);
		// R is ResetCursor, bringing the cursor back to (0, 32).
		Host.Press(KeyCode.R);
		Host.Frame();
		Assert.Equal(at(0, 32), mcj.MousePos());
		// While locked, K (MiraY's negative key) must not move the cursor.
		cam.gameObject.SendMessage("TravaControle");
		Host.Press(KeyCode.K);
		Host.Frame(5);
		Assert.Equal(at(0, 32), mcj.MousePos());
		cam.gameObject.SendMessage("DestravaControle");
		Host.Release(KeyCode.K);
		mcj.AlternativeMouseMode = true; // the mouse's motion moves it, Screen.height / orthographicSize a unit
		Host.SetAxis("Mouse X", 1);
		Host.Frame(2);
		// Mouse X of 1 for two frames: 4 units a frame (Screen.height 720 over an orthographic
		// size of 180), so 8.
		Assert.Equal(at(8, 32), mcj.MousePos());
		mcj.DisableMouse = true;
		Host.Frame(2);
		Assert.Equal(at(8, 32), mcj.MousePos());
	}

	[Fact]
	public void HoldingActionPaintsASolidStrokeCostingPaintThatFadesAndRefunds() {
		MousePaintNew mp = Level1(out PlayerPaint pp);
		PixelMask mask = mp.GetComponent<DPEntity>().mask;
		PlatformController pc = pp.GetComponent<PlatformController>();
		pp.TempoDeVida = 3;
		Stroke(mp, 10, 10, 110, 10);
		Assert.Equal(1, mask.GetPixel(60, 10));
		Assert.Equal(1f, mp.GetPaintTexture().GetPixel(60, 10).a);
		Assert.Equal(0, mask.GetPixel(60, 20));
		int left = pp.PaintAmount;
		Assert.InRange(left, 70, 80); // one unit a painted point, points 4 pixels apart
		// The player is set above the stroke; after a second it is expected to stand on the
		// painted line.
		pc.transform.position = mp.transform.position + new Vector3(60, 60, 0);
		Host.Seconds(1);
		Assert.True(pc.OnGround);
		Assert.Equal(mp.transform.position.y + 15, pc.transform.position.y);
		// The stroke crosses the player's body at x 60: the expectation is no paint there but
		// paint at x 40, away from the player.
		Stroke(mp, 30, 27, 100, 27);
		Assert.Equal(0, mask.GetPixel(60, 27));
		Assert.Equal(0f, mp.GetPaintTexture().GetPixel(60, 27).a);
		Assert.Equal(1, mask.GetPixel(40, 27));
		Assert.True(pp.PaintAmount < left);
		// Past TempoDeVida the strokes fade: the paint is refunded to 100, the line at y 10 is
		// gone and the player falls to y 32.
		Host.Seconds(3.5f);
		Assert.Equal(100, pp.PaintAmount);
		Assert.Equal(0, mask.GetPixel(60, 10));
		Assert.Equal(32f, pc.transform.position.y);
	}

	[Fact]
	public void PlayerPaintRaisesItsEventsAndSwitchesDrawingOnAndOff() {
		MousePaintNew mp = Level1(out PlayerPaint pp);
		MouseCursorJoystick mcj = pp.cursor;
		Animator anim = mcj.transform.GetChild(0).GetComponent<Animator>();
		PixelMask mask = mp.GetComponent<DPEntity>().mask;
		string ev = "";
		pp.OnMouseEnter += () => ev += "enter ";
		pp.OnMouseExit += () => ev += "exit ";
		pp.OnMouseStartPaint += () => ev += "start ";
		pp.OnMouseEndPaint += () => ev += "end ";
		pp.OnPaintRemoveStart += () => ev += "fade ";
		pp.OnPaintRemoveEnd += () => ev += "gone ";
		pp.OnPaintFail += () => ev += "fail ";
		pp.OnPaintAmountEmpty += () => ev += "empty ";
		pp.OnPaintActivate += () => ev += "on ";
		pp.OnPaintDeactivate += () => ev += "off ";
		Stroke(mp, 10, 10, 60, 10);
		Mouse(mp.transform.position.x - 20, 300);
		Host.Seconds(1.5f);
		// Entering, painting, leaving, then one fade and its end; each handler appends its word.
		Assert.Equal("enter start end exit fade gone ", ev);
		Assert.True(anim.WasTriggered("In") && anim.WasTriggered("Out"));
		pp.OnPaintCursorReset += () => ev += "reset ";
		Host.FrameTime = 0.02f; // a fixed step in the frame of the press: the cursor reads it in FixedUpdate
		Host.Press(KeyCode.R);
		Host.Frame();
		Host.Release(KeyCode.R);
		Assert.Equal("enter start end exit fade gone reset ", ev);
		ev = "";
		// Drawing off: this stroke leaves the mask empty and only "off" is added.
		pp.SendMessage("DesativaDesenho");
		Assert.True(mcj.Desativado());
		Stroke(mp, 10, 30, 60, 30);
		Assert.Equal(0, mask.GetPixel(30, 30));
		pp.SendMessage("AtivaDesenho");
		// With no paint the next stroke paints nothing and raises "fail".
		pp.PaintAmount = 0;
		Stroke(mp, 10, 50, 60, 50);
		Assert.Equal(0, mask.GetPixel(30, 50));
		// Three units paint three points 4 pixels apart from x 10, so x 10 is painted and x 50 is
		// not; running out raises "empty".
		pp.PaintAmount = 3;
		Stroke(mp, 10, 70, 60, 70);
		Assert.Equal("off on enter fail start empty end ", ev);
		Assert.Equal(1, mask.GetPixel(10, 70));
		Assert.Equal(0, mask.GetPixel(50, 70));
		// PaintAmount is expected to cap at 100.
		pp.PaintAmount = 150;
		Assert.Equal(100, pp.PaintAmount);
	}

	[Fact]
	public void AFadingStrokeLeavesALaterOverlappingStrokeWhole() {
		MousePaintNew mp = Level1(out PlayerPaint pp);
		PixelMask mask = mp.GetComponent<DPEntity>().mask;
		Stroke(mp, 10, 40, 110, 40);
		// The first stroke is half a second older, so after 0.6 more seconds it has faded except
		// where the second one crosses it at (60, 40).
		Host.Seconds(0.5f);
		Stroke(mp, 60, 10, 60, 90);
		Host.Seconds(0.6f);
		Assert.Equal(0, mask.GetPixel(20, 40));
		Assert.Equal(1, mask.GetPixel(60, 40));
		Assert.Equal(1f, mp.GetPaintTexture().GetPixel(60, 40).a);
		// After another second the second stroke has faded too and the paint is back to 100.
		Host.Seconds(1);
		Assert.Equal(0, mask.GetPixel(60, 40));
		Assert.Equal(100, pp.PaintAmount);
	}

	[Fact]
	public void MirroredCopiesShareTheTextureAndGetMirroredMasks() {
		var copies = new MousePaintCopy[2];
		MousePaintNew mp = Level1(out _, m => {
			m.NumAdditionalMask = 3;
			m.ignoreEntities = new[] { Level.Entity(Level.Obj("Crate", null, 486, 124), "crate", 16, 16) }; // on the stroke's end
			// Copy 0 mirrors both ways into mask 1, copy 1 only vertically into mask 2.
			for (int i = 0; i < 2; i++) {
				GameObject g = Level.Obj("Copy", null, 600 + 140 * i, 120);
				Level.Entity(g, "level", 128, 128);
				copies[i] = g.AddComponent<MousePaintCopy>();
				copies[i].mousePaint = m;
				copies[i].MaskNum = i + 1;
				copies[i].IsReverseHorizontal = i == 0;
				copies[i].IsReverseVertical = true;
			}
		});
		int starts = 0;
		copies[0].OnMouseStartPaint += () => starts++;
		Stroke(mp, 10, 10, 40, 10);
		Assert.Equal(1, starts);
		PixelMask h = copies[0].GetComponent<DPEntity>().mask, v = copies[1].GetComponent<DPEntity>().mask;
		Assert.Same(mp.GetMask(1), h);
		Assert.Equal(1, mp.GetMask(0).GetPixel(20, 10));
		// Mirroring in 128 pixels maps 20 to 127 - 20 = 107 and 10 to 127 - 10 = 117.
		Assert.Equal(1, h.GetPixel(107, 117));
		Assert.Equal(0, h.GetPixel(20, 10));
		Assert.Equal((0, 0), (mp.GetMask(0).GetPixel(30, 10), h.GetPixel(97, 117)));  // the crate's box, mirrored in the copy
		Assert.Equal(1, v.GetPixel(20, 117));
		Assert.Equal(0, v.GetPixel(20, 10));
		Assert.Same(mp.GetPaintTexture(), copies[1].GetComponent<MeshRenderer>().sharedMaterial.mainTexture);
		Assert.Same(mp.GetMeshRevHV(), copies[0].GetComponent<MeshFilter>().sharedMesh);
		Assert.Same(mp.GetMeshRevV(), copies[1].GetComponent<MeshFilter>().sharedMesh);
		Host.Seconds(1.5f);
		Assert.Equal(0, h.GetPixel(107, 117));
	}

	[Fact]
	public void ADrawnShapeMatchingThePatternIsAcceptedAnotherRejected() {
		MousePaintNew mp = Level1(out _);
		// The object is off while the recognizer is added and given its pattern, and on again
		// afterwards.
		mp.gameObject.SetActive(false);
		SpriteRenderer bg = Level.Obj("fundo", mp.transform).AddComponent<SpriteRenderer>();
		MousePaintPatternReco reco = mp.gameObject.AddComponent<MousePaintPatternReco>();
		reco.pattern = new ArrayLayout();
		for (int i = 0; i < 5; i++)
			reco.pattern.rows[2].row[i] = true; // a line across the middle
		mp.gameObject.SetActive(true);
		// A vertical stroke does not match the middle-row line, and the background is expected to
		// turn red, then white, with the stroke cleared.
		Stroke(mp, 60, 10, 60, 120);
		Host.Seconds(1.1f);
		Assert.Equal(Color.red, bg.color);
		Host.Seconds(2);
		Assert.Equal(Color.white, bg.color);
		Assert.Equal(0, mp.GetMask(0).GetPixel(60, 60));
		// Twenty frames across y 65 for a line over the middle, which is accepted: green.
		Stroke(mp, 2, 65, 126, 65, 20);
		Host.Seconds(1.1f);
		Assert.Equal(Color.green, bg.color);
		Assert.True(reco.PadraoAceito);
		// Once the pattern is accepted, a further stroke is expected to leave no paint.
		Stroke(mp, 60, 100, 60, 120);
		Assert.Equal(0, mp.GetMask(0).GetPixel(60, 110));
	}

	[Fact]
	public void AClickOnTheGroundGivesAPathThePlayerWalksAndTheLineShows() {
		Host.NewScene();
		GameObject c = Level.Obj("Main Camera");
		c.tag = "MainCamera";
		c.transform.position = new Vector3(0, 0, -10);
		c.AddComponent<Camera>().orthographicSize = 10;
		Level.Obj("Ground").AddComponent<BoxCollider>().size = new Vector3(20, 20, 1);
		GameObject p = Level.Obj("Player");
		p.tag = "Player";
		GridPlayer2D gp = p.AddComponent<GridPlayer2D>();
		LineRenderer line = Level.Obj("Line").AddComponent<LineRenderer>();
		line.gameObject.AddComponent<Lines>();
		Host.Frame();
		// From the player at the origin, FindPath to (5, 3) takes max(5, 3) = 5 steps: (1,1),
		// (2,2), (3,3), (4,3), (5,3).
		Mouse(5, 3);
		Host.Press(KeyCode.Mouse0);
		Host.Frame();
		Assert.Equal(5, gp.Path.Count);
		Assert.Equal(5, line.positionCount);
		Assert.Equal(new Vector3(5, 4, 0), line.GetPosition(4));
		Host.Release(KeyCode.Mouse0);
		Host.Frame();
		// The click is outside the 20x20 ground box, so the walk under way keeps its path.
		Mouse(15, 0); // off the ground while the path is walked: the path stays
		Host.Press(KeyCode.Mouse0);
		Host.Frame();
		Assert.NotEmpty(gp.Path);
		Host.Seconds(1);
		// The walk is about 3 x 1.41 + 2 = 6.2 units, under a second at 10 units a second.
		Assert.True(p.transform.position == new Vector3(5, 3, 0)); // Unity's == allows 1e-5
		Assert.Equal(0, line.positionCount);
	}
}
