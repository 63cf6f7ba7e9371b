// Stand-in for Unity's UI Graphic: the base of Image and Text, keeps its colour.
namespace UnityEngine.UI {
	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
	}
}
