// Stand-in for Unity's SpriteRenderer: keeps its sprite and colour.
namespace UnityEngine {
	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}
}
