using UnityEngine;

/// <summary>
/// One bit per texture pixel: 1 where the texture's alpha is above 0. Pixel (0, 0) is the bottom
/// left, as in the texture, and lies at the owner entity's position plus (x, y).
/// </summary>
public class PixelMask {

	public int x, y;
	public int width, height;
	int[] data;

	public PixelMask(Texture2D source, int x, int y) {
		this.x = x;
		this.y = y;
		width = source.width;
		height = source.height;
		Color32[] pixels = source.GetPixels32();
		data = new int[pixels.Length];
		for (int i = 0; i < pixels.Length; i++)
			data[i] = pixels[i].a > 0 ? 1 : 0;
	}

	/// <summary>
	/// 0 or 1; 0 outside the mask.
	/// </summary>
	public int GetPixel(int x, int y) {
		if (x < 0 || y < 0 || x >= width || y >= height)
			return 0;
		return data[x + y * width];
	}

	public void SetPixel(int x, int y, int value) {
		data[x + y * width] = value;
	}
}
