// Stand-in for Unity's UI Image: keeps its sprite and fillAmount (clamped to 0..1).
namespace UnityEngine.UI {
	public class Image : Graphic {
		public Sprite sprite;
		float fill = 1f;
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
	}
}
