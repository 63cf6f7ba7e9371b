// Stand-in for Unity's Sprite: the texture and rectangle it was made from.
namespace UnityEngine {
	public class Sprite : Object {
		public Texture2D texture;
		public Rect rect;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) => new Sprite { texture = texture, rect = rect };
	}
}
