// Stand-in for Unity's UI Slider: value kept between 0 and 1 (Unity's default minValue and maxValue), as Unity clamps it.
namespace UnityEngine.UI {
	public class Slider : MonoBehaviour {
		float current;
		public float value { get => current; set => current = Mathf.Clamp01(value); }
	}
}
