using UnityEngine;
using Xunit;

public class CameraJobsTests {
	/* A camera rig of T (target set before Awake) on a DPEntity, with the child CameraOffset/Main Camera of that size */
	static T Rig<T>(Transform target, float size = 180) where T : MonoBehaviour {
		GameObject rig = Level.Obj("Rig", null, target.position.x, target.position.y);
		// The rig stays inactive while its components, target and camera child are added, so its
		// scripts see all of them once SetActive(true) starts them.
		rig.SetActive(false);
		rig.AddComponent<DPEntity>();
		T c = rig.AddComponent<T>();
		Level.Set(c, "target", target);
		Camera cam = Level.Obj("Main Camera", Level.Obj("CameraOffset", rig.transform).transform).AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = size;
		rig.SetActive(true);
		return c;
	}

	/* The z, after a second, of a rig of T made 10 below its target's depth */
	static float DepthAfterASecond<T>() where T : MonoBehaviour {
		Transform deep = Level.Obj("Deep", null, 100, 100).transform;
		deep.position += Vector3.forward * 10;
		T rig = Rig<T>(deep);
		Host.Seconds(1);
		return rig.transform.position.z;
	}

	/// <summary>
	/// Passes when actual lies within tolerance on either side, ends included: with the default 1,
	/// Near(5, 5.9) passes and Near(5, 6.1) fails.
	/// </summary>
	static void Near(float expected, float actual, float tolerance = 1) {
		Assert.InRange(actual, expected - tolerance, expected + tolerance);
	}

	/// <summary>
	/// Compares straight-line distance, so the tolerance bounds the whole offset rather than each
	/// axis.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float tolerance = 1) {
		Assert.InRange(Vector3.Distance(expected, actual), 0, tolerance);
	}

	[Fact]
	public void AdjustZoomSwitchesByButtonAndAxisAndObeysItsMessages() {
		Host.NewScene();
		Camera cam = Level.CameraRig(Level.Obj("Target").transform);
		Host.Frame();
		Assert.Equal(180f, cam.orthographicSize);
		// Z is bound to the Zoom Button action; after five frames the size is expected part way
		// from 180 to 360, so the switch is gradual.
		Host.Press(KeyCode.Z);
		Host.Frame(5);
		Host.Release(KeyCode.Z);
		Assert.InRange(cam.orthographicSize, 200f, 340f);
		Host.Seconds(1);
		Assert.Equal(360f, cam.orthographicSize);
		// Equals is the positive key of the Zoom axis; holding it for a second is expected to
		// bring the size back to 180.
		Host.Press(KeyCode.Equals);
		Host.Seconds(1);
		Host.Release(KeyCode.Equals);
		Assert.Equal(180f, cam.orthographicSize);
		// With player controls turned off by message, pressing Z must leave the size at 180, while
		// a CameraZoomSet message with false is still obeyed and gives 360.
		Messenger.Broadcast("CameraZoomPlayerControls", false);
		Host.Press(KeyCode.Z);
		Host.Seconds(1);
		Assert.Equal(180f, cam.orthographicSize);
		Messenger.Broadcast("CameraZoomSet", false);
		Host.Seconds(1);
		Assert.Equal(360f, cam.orthographicSize);
	}

	[Fact]
	public void CamShakeShakesTheRigCameraByMessageAndOnlyTheLastShakeRuns() {
		Host.NewScene();
		// A fixed seed makes the shake offsets the same on every run, so the thresholds below are
		// repeatable.
		Random.InitState(3);
		GameManager gm = Level.Services();
		Camera cam = Level.CameraRig(Level.Obj("Target").transform);
		Host.Frame();
		Vector3 origin = cam.transform.localPosition;
		// Gives the largest absolute local x and y offsets of the camera over ten frames.
		Vector2 Shaken() {
			Vector2 m = Vector2.zero;
			for (int i = 0; i < 10; i++) {
				Host.Frame();
				m.x = Mathf.Max(m.x, Mathf.Abs(cam.transform.localPosition.x));
				m.y = Mathf.Max(m.y, Mathf.Abs(cam.transform.localPosition.y));
			}
			return m;
		}
		// With these three values the test expects motion along y only and none along x.
		cam.SendMessage("DoShakeCamera", new float[] { 90, 4, 10 });
		Vector2 shake = Shaken();
		Assert.True(shake.x == 0 && shake.y >= 1);
		// GameManager's short shake along x stops the long one; the camera settles back at its local origin
		gm.CreateCamShake2(0, 4, 0.1f);
		Assert.True(Shaken().x >= 1);
		Assert.Equal(origin, cam.transform.localPosition);
		// Ten more still frames show that the first, longer shake does not resume.
		Assert.Equal(Vector2.zero, Shaken());
	}

	[Fact]
	public void CamShakeZoomToResizesOverItsTimeOrAtOnce() {
		Host.NewScene();
		Camera cam = new GameObject("Camera").AddComponent<Camera>();
		cam.orthographicSize = 180;
		cam.gameObject.AddComponent<CamShake>();
		Host.Frame();
		// ZoomTo is expected to end at half the first value after the second value in seconds: 200
		// over 0.5 s ends at 100, so after a quarter second the size lies between 120 and 160 on
		// its way down from 180.
		cam.SendMessage("ZoomTo", new float[] { 200, 0.5f });
		Host.Seconds(0.25f);
		Assert.InRange(cam.orthographicSize, 120f, 160f);
		Host.Seconds(0.3f);
		Assert.Equal(100f, cam.orthographicSize);
		// A time of 0 applies at once: the size is checked without advancing a frame, and 60 gives
		// 30.
		cam.SendMessage("ZoomTo", new float[] { 60, 0 });
		Assert.Equal(30f, cam.orthographicSize);
	}

	[Fact]
	public void CameraFollowTargetFollowsWithinItsBoundsZoneAndObeysItsMessages() {
		Host.NewScene();
		Transform t = Level.Obj("Target", null, 400, 300).transform;
		CameraFollowTarget rig = Level.CameraRig(t).GetComponentInParent<CameraFollowTarget>();
		// Two zones, 0 to 1536 and 2000 to 3000, both 720 high; the MinX and MaxX checks below
		// bear out the x, y, width, height order.
		Level.CameraBounds(0, 0, 1536, 720);
		Level.CameraBounds(2000, 0, 1000, 720);
		Host.Seconds(0.5f);
		Near(new Vector3(400, 312, 0), rig.transform.position, 3);
		t.position = new Vector3(1000, 300, 0);
		Host.Frame(3);
		// After three frames the rig has moved but not arrived.
		Assert.InRange(rig.transform.position.x, 402f, 990f);
		t.position = new Vector3(1500, 300, 0);
		Host.Seconds(1);
		// Clamped inside the first zone: 1536 - 320 = 1216 is the rig's right limit.
		Assert.Equal(1216f, rig.transform.position.x);
		Messenger.Broadcast("SetCameraTarget", Level.Obj("Target2", null, 2500, 600).transform);
		Host.Seconds(1);
		// The new target at (2500, 600) lies outside the current zone, so both axes clamp: x to
		// 1216 and y to 720 - 180 = 540.
		Assert.Equal(new Vector3(1216, 540, 0), rig.transform.position);
		// Once the bounds rect widens, the rig reaches x 2500, its MinX and MaxX report the second
		// zone's edges, and y stays clamped at 540.
		Messenger.Broadcast("SetCameraBoundsRect", new Rect(0, 0, 4000, 720));
		Host.Seconds(2);
		Near(2500, rig.transform.position.x, 4);
		Assert.Equal(2000f, rig.MinX);
		Assert.Equal(3000f, rig.MaxX);
		Assert.Equal(540f, rig.transform.position.y);
		Assert.Equal(0f, DepthAfterASecond<CameraFollowTarget>());   // a rig 10 below its target's depth keeps that gap
	}

	[Fact]
	public void CamBoundsChangeFadesAndSwitchesTheBoundsWhenThePlayerWalksIn() {
		Host.NewScene();
		Level.Build();
		GameManager gm = GameManager.Instance;
		CameraFollowTarget rig = Object.FindObjectOfType<CameraFollowTarget>();
		CameraBounds far = Level.CameraBounds(5000, 0, 1000, 720);
		GameObject g = Level.Obj("CamBoundsChange", null, 160, 32);
		Level.Entity(g, "", 16, 64);
		CamBoundsChange change = g.AddComponent<CamBoundsChange>();
		change.cam = rig;
		change.newBounds = far;
		change.ChangeDelay = 0.5f;
		Host.Seconds(0.5f);
		// Half a second without contact leaves the rig with no bounds zone.
		Assert.Null(rig.camBounds);
		Host.Press(KeyCode.RightArrow);
		// Walks the player right for at most 120 frames and stops as soon as the zone switches, so
		// the exact walking distance does not matter.
		for (int i = 0; i < 120 && rig.camBounds != far; i++)
			Host.Frame();
		Host.Release(KeyCode.RightArrow);
		Assert.Equal(far, rig.camBounds);
		Host.Frame();
		// One frame later a fade has begun, but MinX is still 0: the new limits wait for
		// ChangeDelay.
		Assert.True(gm.FadeImage.color.a > 0);
		Assert.Equal(0f, rig.MinX);
		// After 0.6 s, past the 0.5 s delay, the new zone applies, the fade has cleared and the
		// rig is at least 5000 + 320 = 5320.
		Host.Seconds(0.6f);
		Assert.Equal(5000f, rig.MinX);
		Assert.Equal(0f, gm.FadeImage.color.a);
		Assert.True(rig.transform.position.x >= 5320);
		// The change is logged once, not on every frame of overlap.
		Assert.Single(Host.Log.FindAll(s => s.Contains("mudou para")));
	}

	[Fact]
	public void CameraFollowTargetTopDownFollowsInItsZoneOrMovesToTheGridCell() {
		Host.NewScene();
		Transform t = Level.Obj("Target", null, 250, 100).transform;
		CameraFollowTargetTopDown top = Rig<CameraFollowTargetTopDown>(t);
		Level.CameraBounds(0, 0, 1536, 720);
		Host.Seconds(0.5f);
		// The target at (250, 100) lies below both lower limits, so x clamps to 0 + 320 and y to 0
		// + 180.
		Assert.Equal(new Vector3(320, 180, 0), top.transform.position);
		t.position = new Vector3(800, 400, 0);
		Host.Frame(3);
		// Three frames in, the rig lies between its start and the target, so it eases over.
		Assert.InRange(top.transform.position.x, 321f, 790f);
		Host.Seconds(1);
		Near(new Vector3(800, 400, 0), top.transform.position, 1.5f);
		// In grid mode the rig heads for the grid cell holding the target; it is still under way
		// after one second and settles at (560, 405).
		top.mode = CameraMode.Grid;
		t.position = new Vector3(500, 420, 0);
		Host.Seconds(1);
		Near(700, top.transform.position.x, 2);
		Host.Seconds(3);
		Assert.Equal(new Vector3(560, 405, 0), top.transform.position);
		t.position = new Vector3(500, -10, 0);   // below 0: the cell under it, not cell 0
		Host.Seconds(5);
		Assert.Equal(new Vector3(560, -45, 0), top.transform.position);
	}

	[Fact]
	public void CameraFollowTargetPhysicsChasesPastItsDeadZoneAtItsSpeedWithinTheBounds() {
		Host.NewScene();
		Transform t = Level.Obj("Target", null, 1000, 500).transform;
		CameraFollowTargetPhysics cf = Rig<CameraFollowTargetPhysics>(t);
		Messenger.Broadcast("SetCameraBoundsRect", new Rect(0, 0, 1536, 720));
		t.position = new Vector3(1100, 500, 0);
		// The target moved 100 to the right, but after a second the rig is only about 15 past
		// 1000.
		Host.Seconds(1);
		Near(1015, cf.transform.position.x);
		// A higher smooth speed lets the rig reach about 1100 within a second.
		cf.smooth = 600;
		Host.Seconds(1);
		float x = cf.transform.position.x;
		Near(1100, x, 0.5f);
		// A 2-unit move stays inside the dead zone, so x must not change at all.
		t.position = new Vector3(1102, 500, 0);
		Host.Seconds(1);
		Assert.Equal(x, cf.transform.position.x);
		Messenger.Broadcast("SetCameraTarget", Level.Obj("Target2", null, 1500, 600).transform);
		Host.Seconds(1);
		// Clamped to the 1536 by 720 rect: x to 1536 - 320 = 1216 and y to 720 - 180 = 540.
		Assert.Equal(new Vector3(1216, 540, 0), cf.transform.position);
	}

	[Fact]
	public void CameraFollowTargetPhysics2DampsTowardItsTargetWithinItsCameraBounds() {
		Host.NewScene();
		Transform t = Level.Obj("Target", null, 1000, 500).transform;
		CameraFollowTargetPhysics2 cf = Rig<CameraFollowTargetPhysics2>(t);
		cf.camBounds = Level.CameraBounds(0, 0, 1536, 720);
		t.position = new Vector3(1100, 450, 0);
		Host.Seconds(0.1f);
		// A tenth of a second moves the rig only part of the way.
		Assert.InRange(cf.transform.position.x, 1001f, 1090f);
		Host.Seconds(3);
		Near(1100, cf.transform.position.x, 0.1f);
		Near(450, cf.transform.position.y, 0.1f);
		t.position = new Vector3(1500, 100, 0);
		Host.Seconds(3);
		// Clamped on both axes: x to 1536 - 320 = 1216 and y up to 0 + 180 = 180.
		Assert.Equal(new Vector3(1216, 180, 0), cf.transform.position);
		Assert.Equal(0f, DepthAfterASecond<CameraFollowTargetPhysics2>());   // a rig 10 below its target's depth keeps that gap
	}

	[Fact]
	public void CameraFollowTarget3DMovesAtItsSpeedToTheOffsetAndLooksAtTheTarget() {
		Host.NewScene();
		Transform t = Level.Obj("Target").transform;
		GameObject c = Level.Obj("Camera3D", null, 10, 2);
		// The camera starts at (10, 2, -10), 10 units from its goal (0, 2, -10), so reaching about
		// x 5 after one second means about 5 units per second.
		c.transform.position = new Vector3(10, 2, -10);
		c.AddComponent<CameraFollowTarget3D>().Target = t;
		Host.Seconds(1);
		Near(5, c.transform.position.x, 0.1f);
		Host.Seconds(2);
		Near(new Vector3(0, 2, -10), c.transform.position, 0.001f);
		// Looking from (0, 2, -10) at a target at the origin means facing along (0, -2, 10).
		Near(new Vector3(0, -2, 10).normalized, c.transform.forward, 0.001f);
		// The offset turns with the target: a 90-degree turn about y maps (0, 2, -10) to (-10, 2,
		// 0) and the view direction to (10, -2, 0).
		t.rotation = Quaternion.Euler(0, 90, 0);
		Host.Seconds(4);
		Near(new Vector3(-10, 2, 0), c.transform.position, 0.001f);
		Near(new Vector3(10, -2, 0).normalized, c.transform.forward, 0.001f);
	}

	[Fact]
	public void CameraPlayerTargetLeadsThePlayerHoldsHeightInTheAirAndObeysItsMessages() {
		Host.NewScene();
		// A fixed 0.02 s frame ties the frame counts below to fixed amounts of time.
		Host.FrameTime = 0.02f;
		PlatformController pc = Level.Build();
		Transform aim = Object.FindObjectOfType<CameraPlayerTarget>().transform;
		DPEntity p = pc.GetComponent<DPEntity>();
		Host.Seconds(0.5f);
		Assert.True(pc.OnGround);
		// On the ground the aim leads the player's centre by about 64 in the facing direction.
		Assert.InRange(aim.position.x - p.centerX, 64f, 65f);
		float ground = aim.position.y;
		Near(p.centerY, ground);
		Host.Press(KeyCode.LeftArrow);
		// A two-frame tap turns the player left; ten frames later the lead has switched to about
		// -64.
		Host.Frame(2);
		Host.Release(KeyCode.LeftArrow);
		Host.Frame(10);
		Assert.InRange(aim.position.x - p.centerX, -64f, -63f);
		Host.Press(KeyCode.Space);
		Host.Frame(6);
		Assert.True(p.centerY > ground + 20);
		// In the air the aim keeps the ground height rather than following the jump.
		Assert.Equal(ground, aim.position.y);
		Messenger.Broadcast("AddCamInfluence", 90f);
		Host.Frame(2);
		Assert.Equal(ground, aim.position.y);   // the nudge lasts one step in the air too
		Host.Frame(12);
		Assert.True(pc.onFall && p.centerY > ground + 10);
		// Once the player is falling and still above the ground, the aim tracks its height again
		// within 11.
		Near(p.centerY, aim.position.y, 11);
		Host.Release(KeyCode.Space);
		Host.Seconds(1);
		Assert.Equal(ground, aim.position.y);
		float x = aim.position.x;
		Messenger.Broadcast("AddCamInfluence", 90f);
		Messenger.Broadcast("AddCamInfluenceVec", new Vector3(-1, 0, 0));
		Host.Frame();
		// On the ground the two nudges move the aim by (-64, +64) for exactly one frame; the next
		// frame it is back.
		Assert.Equal(new Vector3(x - 64, ground + 64, 0), aim.position);
		Host.Frame();
		Assert.Equal(new Vector3(x, ground, 0), aim.position);
		// swimming, off the ground: the height holds for freeFallTimer after ResetCamFreeTime
		pc.transform.position = new Vector3(800, 100, 0);
		Host.Seconds(1.5f);
		Assert.True(pc.isTopDown);
		float swim = aim.position.y;
		Near(p.centerY, swim);
		Messenger.Broadcast("ResetCamFreeTime");
		Host.Press(KeyCode.UpArrow);
		Host.Seconds(0.4f);
		Host.Release(KeyCode.UpArrow);
		Assert.True(p.centerY > swim + 20);
		Assert.Equal(swim, aim.position.y);
		// Once the hold runs out, the aim follows the player's height again.
		Host.Seconds(1);
		Near(p.centerY, aim.position.y);
	}

	[Fact]
	public void CameraPlayerTargetPhysicsLeadsThePhysicsPlayerAtItsSpeed() {
		Host.NewScene();
		GameObject p = Level.Obj("Player", null, 10, 0);
		p.SetActive(false);
		p.AddComponent<PlatformControllerPhysics>();
		// Gravity off keeps the player still, so only the aim moves.
		p.GetComponent<Rigidbody2D>().gravityScale = 0;
		p.SetActive(true);
		CameraPlayerTargetPhysics aim = Level.Obj("Aim", null, 10, 0).AddComponent<CameraPlayerTargetPhysics>();
		aim.targetEntity = p.transform;
		Host.Frame();
		// One frame moves the aim a quarter unit toward its rest point 2 units ahead of the
		// player, which it reaches within half a second: (12, 0, 0).
		Near(10.25f, aim.transform.position.x, 0.01f);
		Host.Seconds(0.5f);
		Assert.Equal(new Vector3(12, 0, 0), aim.transform.position);
		Host.Press(KeyCode.LeftArrow);
		Host.Seconds(1);
		Host.Release(KeyCode.LeftArrow);
		Host.Seconds(0.5f);
		Assert.Equal(-1, p.GetComponent<PlatformControllerPhysics>().FACING_DIR);
		// Facing left flips the lead, so the aim rests 2 units to the player's left.
		Assert.Equal(p.transform.position + new Vector3(-2, 0, 0), aim.transform.position);
		Vector3 rest = aim.transform.position;
		Messenger.Broadcast("AddCamInfluenceVec", new Vector3(0, 1, 0));
		Host.Frame();
		// The upward nudge moves the aim a quarter unit in one frame.
		Near(rest.y + 0.25f, aim.transform.position.y, 0.01f);
		// a short jump: the aim keeps the last ground height
		Host.Press(KeyCode.Space);
		Host.Seconds(0.3f);
		Assert.True(p.transform.position.y > rest.y + 2);
		Assert.Equal(rest.y, aim.transform.position.y);
	}

	[Fact]
	public void CameraCopyZoomCopiesTheParentSizeAndRebuildsItsTexture() {
		Host.NewScene();
		Camera main = Level.CameraRig(Level.Obj("Target").transform);
		// The pixel camera is a child of the main camera whose size it copies; it is built
		// inactive so createRenderTexture is set before it starts.
		GameObject g = Level.Obj("PixelCamera", main.transform);
		g.SetActive(false);
		Camera cam = g.AddComponent<Camera>();
		cam.orthographic = true;
		g.AddComponent<CameraCopyZoom>().createRenderTexture = true;
		g.SetActive(true);
		Host.Frame();
		RenderTexture rt = cam.targetTexture;
		Assert.Equal(180f, cam.orthographicSize);
		// The texture matches the view at size 180: 360 high, twice the size, and 640 wide.
		Assert.Equal((640, 360), (rt.width, rt.height));
		Assert.True(rt.IsCreated());
		Assert.Equal(FilterMode.Point, rt.filterMode);
		Host.Press(KeyCode.Z);
		Host.Frame();
		Host.Release(KeyCode.Z);
		Host.Seconds(1);
		Assert.Equal(360f, cam.orthographicSize);
		// At size 360 the texture is rebuilt at 1280 by 720, and the old one is no longer created,
		// so it is released rather than reused.
		Assert.Equal((1280, 720), (cam.targetTexture.width, cam.targetTexture.height));
		Assert.False(rt.IsCreated());
	}

	[Fact]
	public void PixelPerfectCameraSizesFromTheNativeResolution() {
		Host.NewScene();
		// Builds the camera inactive so Vertical is set before PixelPerfectCamera starts.
		Camera Make(bool ortho, bool vertical) {
			GameObject g = new GameObject("Camera");
			g.SetActive(false);
			Camera c = g.AddComponent<Camera>();
			c.orthographic = ortho;
			g.AddComponent<PixelPerfectCamera>().Vertical = vertical;
			g.SetActive(true);
			return c;
		}
		// Orthographic cameras get 120 when sized vertically and 90 when sized horizontally; a
		// perspective camera is expected to keep 5.
		Assert.Equal(120f, Make(true, true).orthographicSize);
		Assert.Equal(90f, Make(true, false).orthographicSize);
		Assert.Equal(5f, Make(false, true).orthographicSize);
	}

	[Fact]
	public void DPBackdropBuildsItsQuadAndSetsParallaxFromTheMainCamera() {
		Host.NewScene();
		Transform t = Level.Obj("Target", null, 1280, 360).transform;
		Camera cam = Level.CameraRig(t);
		GameObject g = Level.Obj("Backdrop", null, 10.7f, 3.2f);
		// Built inactive so Image, depth, scrollX and RectWidth are in place before the backdrop
		// builds its mesh and material.
		g.SetActive(false);
		DPBackdrop bd = g.AddComponent<DPBackdrop>();
		bd.Image = new Texture2D(512, 256);
		bd.depth = 5;
		bd.scrollX = 0.5f;
		bd.RectWidth = 2;
		g.SetActive(true);
		Host.Frame();
		Material m = g.GetComponent<MeshRenderer>().sharedMaterial;
		Mesh mesh = g.GetComponent<MeshFilter>().sharedMesh;
		// The backdrop is expected at whole units: 10.7 and 3.2 become 10 and 3.
		Assert.Equal(new Vector3(10, 3, 0), g.transform.position);
		Assert.Equal("DP/BackdropTexture", m.shader.name);
		Assert.Equal(bd.Image, m.mainTexture);
		Assert.Equal(995, m.renderQueue);
		// RectWidth 2 repeats the image twice across, so the fourth UV reaches (2, 1); six indices
		// make the one quad's two triangles.
		Assert.Equal(new Vector2(2, 1), mesh.uv[3]);
		Assert.Equal(6, mesh.triangles.Length);
		// The shader's camera x is the camera x less 640, divided by the 512-pixel image width; y
		// is the camera y less 360, divided by the 256 height.
		Assert.Equal((cam.transform.position.x - 640) / 512, m.GetFloat("_CamPosX"));
		Assert.Equal((cam.transform.position.y - 360) / 256, m.GetFloat("_CamPosY"));
		Assert.Equal((0.5f, 0f, 1f), (m.GetFloat("_ScrollFactorX"), m.GetFloat("_ClampX"), m.GetFloat("_ClampY")));
		t.position = new Vector3(1600, 500, 0);
		Host.Seconds(1);
		Near(1600, cam.transform.position.x, 2);
		// After the camera moves, the value is recomputed from its new position, so the material
		// keeps up with the camera.
		Assert.Equal((cam.transform.position.x - 640) / 512, m.GetFloat("_CamPosX"));
	}
}
