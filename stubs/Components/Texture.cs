// Stand-in for Unity's Texture, Texture2D (real pixel storage) and RenderTexture, with TextureFormat, FilterMode, RenderTextureFormat.
namespace UnityEngine {
	public enum TextureFormat { RGBA32 = 4 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum RenderTextureFormat { ARGB32, Default = 7 }

	public class Texture : Object {
		public int width, height;
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	// Pixels are stored row by row from the bottom-left corner; coordinates outside repeat (Unity's default wrap mode).
	public class Texture2D : Texture {
		public TextureFormat format;
		Color32[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) {
			this.width = width; this.height = height; this.format = format;
			pixels = new Color32[width * height];
		}

		int Index(int x, int y) => (y % height + height) % height * width + (x % width + width) % width;

		public Color GetPixel(int x, int y) => pixels[Index(x, y)];
		public void SetPixel(int x, int y, Color color) => pixels[Index(x, y)] = color;
		public Color32[] GetPixels32() => (Color32[])pixels.Clone();
		public void SetPixels32(Color32[] colors) => colors.CopyTo(pixels, 0);
		/// <summary>
		/// Does nothing in this stub, whereas Unity's Apply uploads changed pixels to the GPU. Here
		/// GetPixel reads SetPixel's values at once.
		/// </summary>
		public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }
	}

	public class RenderTexture : Texture {
		public int depth;
		public RenderTextureFormat format;
		public bool isPowerOfTwo;
		bool created;

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format = RenderTextureFormat.Default) {
			this.width = width; this.height = height; this.depth = depth; this.format = format;
		}
		public bool IsCreated() => created;
		public bool Create() => created = true;
		public void Release() => created = false;
	}
}
