// Stand-in for Unity's UI Slider: value kept between minValue and maxValue (0 and 1 by default), as Unity clamps it.
namespace UnityEngine.UI {
	public class Slider : MonoBehaviour {
		float min, max = 1f, current;
		public float minValue { get => min; set { min = value; this.value = current; } }
		public float maxValue { get => max; set { max = value; this.value = current; } }
		public float value { get => current; set => current = Mathf.Clamp(value, min, max); }
	}
}
