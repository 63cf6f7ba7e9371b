// Stand-in for Unity's UI Image: keeps its sprite.
namespace UnityEngine.UI {
	public class Image : Graphic {
		public Sprite sprite;
	}
}
