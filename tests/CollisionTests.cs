/*
 * Tests for DPEntity collision queries, pixel masks, movement against solids, a WaveBullet,
 * drawing into textures and masks, and the easing functions. Each test first calls Host.NewScene
 * for a fresh scene, then builds entities through the Level helpers and checks what the queries
 * return. Host.Frame and Host.Seconds advance the simulation wherever a result depends on time or
 * on the end of a frame.
 */
using System;
using UnityEngine;
using Xunit;

public class CollisionTests {

	/// <summary>
	/// Puts a GameObject at (x, y), under parent when one is given, and makes it an entity of the
	/// given type with a w by h box.
	/// </summary>
	static DPEntity Box(string name, string type, float x, float y, int w, int h, Transform parent = null) {
		return Level.Entity(Level.Obj(name, parent, x, y), type, w, h);
	}

	/// <summary>
	/// Every pixel is a default Color32 (all channels 0, alpha 0), so the tests below paint only
	/// the pixels that should count.
	/// </summary>
	static Texture2D Clear(int w, int h) {
		Texture2D t = new Texture2D(w, h);
		t.SetPixels32(new Color32[w * h]);
		return t;
	}

	[Fact]
	public void BoxesOverlapInsideButNotEdgeToEdge() {
		Host.NewScene();
		DPEntity a = Box("a", "", 0, 0, 10, 10);
		DPEntity wall = Box("wall", "wall", 10, 0, 10, 10);
		// The box of a spans x 0 to 10 and the wall spans 10 to 20, so at offset 0 they share only
		// the edge at x 10, which must not count; half a unit further in, they overlap.
		Assert.Null(a.Collide("wall", 0, 0));
		Assert.Same(wall, a.Collide("wall", 0.5f, 0));
		// Offset (10, 10) puts a directly above the wall, touching it along y 10; at 9.5 the boxes
		// overlap by half a unit.
		Assert.Null(a.Collide("wall", 10, 10));
		Assert.Same(wall, a.Collide("wall", 10, 9.5f));
		Assert.Null(a.Collide("wall", 20, 0));
		// With this hitbox, offset 5 still only touches the wall and offset 6 hits it, so the
		// right edge of the box now lies at x + 5.
		a.SetHitbox(10, 10, 5, 5);
		Assert.Null(a.Collide("wall", 5, 5));
		Assert.Same(wall, a.Collide("wall", 6, 5));
		Assert.Same(wall, a.CollideWith(wall, 6, 5));
		Assert.Null(a.CollideWith(wall, 5, 5));
	}

	[Fact]
	public void TypeFilterAndEmptyType() {
		Host.NewScene();
		DPEntity a = Box("a", "wall", 0, 0, 10, 10);
		DPEntity b = Box("b", "wall", 5, 5, 10, 10);
		Assert.Null(a.Collide("enemy", 0, 0));
		Assert.Same(b, a.CollideTypes(new string[] { "enemy", "wall" }, 0, 0));
		// Once b has an empty type it matches no type query, not even a query for "" itself.
		b.type = "";
		Assert.Null(a.Collide("wall", 0, 0));
		Assert.Null(a.Collide("", 0, 0));
		Assert.Null(a.CollideTypes(new string[] { "" }, 0, 0));
	}

	[Fact]
	public void InactiveAndDestroyedEntitiesCollideWithNothing() {
		Host.NewScene();
		DPEntity a = Box("a", "", 0, 0, 10, 10);
		GameObject group = new GameObject("group");
		DPEntity b = Box("Player", "hit", 0, 0, 10, 10, group.transform);
		Assert.Same(b, DPEngine.GetInstance("Player"));
		Assert.Null(DPEngine.GetInstance("Nobody"));
		// Deactivating the parent hides the child from Collide, CollideWith and the lookup by
		// name.
		group.SetActive(false);
		Assert.Null(a.Collide("hit", 0, 0));
		Assert.Null(a.CollideWith(b, 0, 0));
		Assert.Null(DPEngine.GetInstance("Player"));
		group.SetActive(true);
		Assert.Same(b, a.Collide("hit", 0, 0));
		// Unity runs Object.Destroy at the end of the frame, so b still collides until Host.Frame
		// has run.
		UnityEngine.Object.Destroy(group);
		Assert.Same(b, a.Collide("hit", 0, 0));
		Host.Frame();
		Assert.Null(a.Collide("hit", 0, 0));
		Assert.Null(DPEngine.GetInstance("Player"));
	}

	[Fact]
	public void HitboxAndMaskCollideOnlyOnSetPixels() {
		Host.NewScene();
		Texture2D tex = Clear(16, 16);
		// The only set pixel is (4, 4). With the surface placed at (100, 50), that pixel sits at
		// world (104, 54).
		tex.SetPixel(4, 4, Color.white);
		DPEntity surface = Box("surface", "level", 100, 50, 16, 16);
		surface.mask = new PixelMask(tex, 0, 0);
		DPEntity a = Box("a", "", 0, 0, 2, 2);
		// The 2 by 2 box at 103 covers 103 to 105 and so takes in pixel 104. At 105 it starts past
		// that pixel, and at 102 it ends on the pixel's edge.
		Assert.Same(surface, a.Collide("level", 104, 54));
		Assert.Same(surface, a.Collide("level", 103, 53));
		Assert.Null(a.Collide("level", 105, 54));
		Assert.Null(a.Collide("level", 102, 52));
		Assert.Null(a.Collide("level", 110, 60));
		Texture2D dot = Clear(3, 3);
		dot.SetPixel(0, 0, Color.white);
		// Now only the (0, 0) pixel of a is set, so a hit needs that pixel to land exactly on
		// (104, 54); at offset 103 it lands on an empty pixel.
		a.mask = new PixelMask(dot, 0, 0);
		Assert.Same(surface, a.Collide("level", 104, 54));
		Assert.Null(a.Collide("level", 105, 54));
		Assert.Null(a.Collide("level", 103, 53));
		// Without a mask the whole 16 by 16 box of the surface counts, so offset 101 hits.
		surface.mask = null;
		Assert.Same(surface, a.Collide("level", 101, 51));
	}

	[Fact]
	public void MoveByStopsBeforeSolidsAndCarriesFractions() {
		Host.NewScene();
		DPEntity a = Box("a", "", 0, 0, 10, 10);
		Box("wall", "level", 20, 0, 10, 10);
		// A move of 0.4 leaves x at 0, and the next 0.4 brings x to 1. The fraction is kept
		// between calls, not dropped.
		a.MoveBy(0.4f, 0);
		Assert.Equal(0f, a.x);
		a.MoveBy(0.4f, 0);
		Assert.Equal(1f, a.x);
		// The wall starts at x 20 and a is 10 wide, so a move of 15 stops flush at x 10.
		a.MoveBy(15, 0, new string[] { "level" }, false);
		Assert.Equal(10f, a.x);
		a.MoveBy(-3, 0, new string[] { "level" }, false);
		Assert.Equal(7f, a.x);
		// Even a move of 100 from x -30 ends flush at 10. Below, a y move only checks "other",
		// which no entity has, so the full -4 is taken.
		a.x = -30;
		a.MoveBy(100, 0, new string[] { "level" }, true);
		Assert.Equal(10f, a.x);
		a.MoveBy(0, -4, new string[] { "other" }, true);
		Assert.Equal(-4f, a.y);
	}

	[Fact]
	public void WaveBulletStopsAtEnemyHitbox() {
		Host.NewScene();
		DPEntity bullet = Box("bullet", "", 0, 0, 4, 4);
		new GameObject("sprite").transform.parent = bullet.transform;
		WaveBullet wb = bullet.gameObject.AddComponent<WaveBullet>();
		Box("enemy", "enemyhitbox", 30, 0, 2, 10);
		Host.Frame();
		wb.Shoot(1, 600, 5);
		Host.Seconds(0.5f);
		// The enemy hitbox starts at x 30 and the bullet is 4 wide, so the bullet stops flush at
		// 26.
		Assert.Equal(26f, bullet.x);
	}

	[Fact]
	public void DrawingClipsAtEdgesAndPaintsOrClearsTheMask() {
		Host.NewScene();
		Texture2D tex = Clear(8, 8);
		PixelMask mask = new PixelMask(tex, 0, 0);
		// Pixels that fall outside the texture are clipped. (2, 0) is 2 from the centre and is
		// painted, while (2, 2), about 2.83 away, and (3, 0) are left clear.
		Tools.DrawFillCircle(tex, 0, 0, 2, Color.red);
		Assert.Equal(Color.red, tex.GetPixel(2, 0));
		Assert.Equal(0f, tex.GetPixel(2, 2).a);
		Assert.Equal(0f, tex.GetPixel(3, 0).a);
		// The rectangle covers x 6 to 15 and y -1 to 1. Clipped to the 8 by 8 texture, that leaves
		// x 6 to 7 and y 0 to 1, so (7, 2) stays clear.
		Tools.DrawFillRectangle(tex, 6, -1, 10, 3, Color.blue);
		Assert.Equal(Color.blue, tex.GetPixel(7, 1));
		Assert.Equal(0f, tex.GetPixel(7, 2).a);
		Tools.DrawFillCircle(mask, 0, 0, 2, Color.white);
		Tools.DrawFillCircle(mask, 7, 7, 2, Color.white);
		// Each corner circle keeps 6 pixels inside the mask: (0,0), (1,0), (2,0), (0,1), (1,1) and
		// (0,2). Two circles give 12 set pixels.
		Assert.Equal(12, HuMoments.CalculateHistogram(mask)[1]);
		Assert.Equal(1, mask.GetPixel(5, 7));
		Assert.Equal(0, mask.GetPixel(8, 7));
		// The clear rectangle covers x and y from -2 to 1, so it unsets the 4 pixels from (0,0) to
		// (1,1) of the first circle and leaves 8.
		Tools.DrawFillRectangle(mask, -2, -2, 4, 4, Color.clear);
		Assert.Equal(8, HuMoments.CalculateHistogram(mask)[1]);
		Assert.Equal(0, mask.GetPixel(1, 1));
		Assert.Equal(1, mask.GetPixel(2, 0));
		// A new mask built from tex counts the 6 circle pixels and the 4 rectangle pixels, so 10.
		// Drawing into the earlier mask left tex unchanged.
		Assert.Equal(10, HuMoments.CalculateHistogram(new PixelMask(tex, 0, 0))[1]);
	}

	[Fact]
	public void EveryEaseStartsAtZeroAndEndsAtOne() {
		Host.NewScene();
		// Stay and Rand are only checked to stay within 0 to 1 at the midpoint. Every other ease
		// must map 0 to 0 and 1 to 1, to 3 decimals.
		foreach (EasingType e in Enum.GetValues(typeof(EasingType))) {
			Tools.EaseFunction f = Tools.getEase(e);
			float r = f(0.5f);
			if (e == EasingType.Stay || e == EasingType.Rand) {
				Assert.InRange(r, 0f, 1f);
				continue;
			}
			Assert.Equal(0f, f(0), 3);
			Assert.Equal(1f, f(1), 3);
		}
		Assert.Equal(0f, Tools.getEase(EasingType.Stay)(1));
		Assert.True(Tools.getEase(EasingType.QuadraticIn)(0.5f) < 0.5f && Tools.getEase(EasingType.QuadraticOut)(0.5f) > 0.5f);
		Assert.Equal(0.5f, Tools.getEase(EasingType.Linear)(0.5f));
		Assert.Equal(1f, Tools.elasticOut(1), 3);
		Assert.Equal(0f, Tools.JumpReaction(0));
		Assert.Equal(1f, Tools.JumpReaction(0.5f));
		Assert.Equal(0f, Tools.JumpReaction(1));
	}
}
