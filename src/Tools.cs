/*
 * Fills circles and rectangles into a Texture2D or a PixelMask and turns EasingType values into
 * easing functions of t. The fills share two loops that clip the shape to the target's size and
 * pass each covered pixel to a plot callback. getEase builds the Out and InOut curves from one
 * table of In curves, so each table entry serves three types.
 */
using UnityEngine;

/// <summary>
/// Drawing on textures and masks (clipped to their size) and the easing curves.
/// </summary>
public static class Tools {

	public delegate float EaseFunction(float t);
	delegate void Plot(int x, int y);

	public static void DrawFillCircle(Texture2D tex, int x, int y, int radius, Color color) {
		Circle(tex.width, tex.height, x, y, radius, (i, j) => tex.SetPixel(i, j, color));
	}

	/// <summary>
	/// A colour with alpha sets the mask's pixels; a clear colour clears them.
	/// </summary>
	public static void DrawFillCircle(PixelMask mask, int x, int y, int radius, Color color) {
		// Any alpha above zero gives 1, so a half-transparent colour sets mask pixels just as an
		// opaque one does.
		int v = color.a > 0 ? 1 : 0;
		Circle(mask.width, mask.height, x, y, radius, (i, j) => mask.SetPixel(i, j, v));
	}

	public static void DrawFillRectangle(Texture2D tex, int x, int y, int width, int height, Color color) {
		Rectangle(tex.width, tex.height, x, y, width, height, (i, j) => tex.SetPixel(i, j, color));
	}

	public static void DrawFillRectangle(PixelMask mask, int x, int y, int width, int height, Color color) {
		int v = color.a > 0 ? 1 : 0;
		Rectangle(mask.width, mask.height, x, y, width, height, (i, j) => mask.SetPixel(i, j, v));
	}

	static void Circle(int w, int h, int x, int y, int r, Plot plot) {
		// Walks only the bounding square clipped to 0..w-1 and 0..h-1 and keeps points within
		// distance r, edge included. With r = 0 only the centre is plotted, and a negative r gives
		// an empty range, so nothing is plotted.
		for (int j = Mathf.Max(0, y - r); j <= Mathf.Min(h - 1, y + r); j++)
			for (int i = Mathf.Max(0, x - r); i <= Mathf.Min(w - 1, x + r); i++)
				if ((i - x) * (i - x) + (j - y) * (j - y) <= r * r)
					plot(i, j);
	}

	static void Rectangle(int w, int h, int x, int y, int rw, int rh, Plot plot) {
		// The upper bounds are exclusive, so columns x..x+rw-1 are filled, and a zero or negative
		// size plots nothing.
		for (int j = Mathf.Max(0, y); j < Mathf.Min(h, y + rh); j++)
			for (int i = Mathf.Max(0, x); i < Mathf.Min(w, x + rw); i++)
				plot(i, j);
	}

	public static float linear(float t) {
		return t;
	}

	public static float elasticOut(float t) {
		return 1 - ElasticIn(1 - t);
	}

	/// <summary>
	/// 0 at 0 and 1, 1 in the middle.
	/// </summary>
	public static float JumpReaction(float t) {
		// t = 0.25 gives 4·0.25·0.75 = 0.75.
		return 4 * t * (1 - t);
	}

	/// <summary>
	/// EasingType lists the shapes in families of In, Out and InOut, in the order of this array.
	/// </summary>
	static EaseFunction[] ins = {
		t => t * t, t => t * t * t, t => t * t * t * t, t => t * t * t * t * t,
		t => 1 - Mathf.Cos(t * Mathf.PI / 2), t => 1 - BounceOut(1 - t), t => 1 - Mathf.Sqrt(1 - t * t),
		t => t <= 0 ? 0 : Mathf.Pow(2, 10 * t - 10), t => t * t * (2.70158f * t - 1.70158f), ElasticIn
	};

	public static EaseFunction getEase(EasingType type) {
		if (type == EasingType.Linear)
			return linear;
		if (type == EasingType.Stay)
			return t => 0;
		// Ignores t and gives a new random value on each call.
		if (type == EasingType.Rand)
			return t => Random.value;
		// The types after the first three go in threes over ins: n / 3 picks the shape and n % 3
		// picks In, Out or InOut. A numeric value of 5 gives n = 4, which is ins[1] (cube) in Out
		// form, so t = 0.5 gives 1 - 0.125 = 0.875.
		int n = (int)type - 1;
		EaseFunction f = ins[n / 3];
		if (n % 3 == 0)
			return f;
		if (n % 3 == 1)
			return t => 1 - f(1 - t);
		// The first half runs the In curve on 2t and halves it, and the second half mirrors it.
		// Both halves meet at 0.5 when t = 0.5.
		return t => t < 0.5f ? f(2 * t) / 2 : 1 - f(2 - 2 * t) / 2;
	}

	static float ElasticIn(float t) {
		// Pins the ends, since at t = 0 the formula gives a small nonzero value. Any t outside
		// 0..1 also gets 0 or 1.
		if (t <= 0 || t >= 1)
			return t <= 0 ? 0 : 1;
		return -Mathf.Pow(2, 10 * t - 10) * Mathf.Sin((10 * t - 10.75f) * 2 * Mathf.PI / 3);
	}

	static float BounceOut(float t) {
		// Four parabolic arcs are split at 1/2.75, 2/2.75 and 2.5/2.75. Because 7.5625 is 2.75²,
		// each arc reaches 1 at its edges and dips to 0.75, 0.9375 and 0.984375 between them.
		if (t < 1 / 2.75f)
			return 7.5625f * t * t;
		if (t < 2 / 2.75f)
			return 7.5625f * (t - 1.5f / 2.75f) * (t - 1.5f / 2.75f) + 0.75f;
		if (t < 2.5f / 2.75f)
			return 7.5625f * (t - 2.25f / 2.75f) * (t - 2.25f / 2.75f) + 0.9375f;
		return 7.5625f * (t - 2.625f / 2.75f) * (t - 2.625f / 2.75f) + 0.984375f;
	}
}
