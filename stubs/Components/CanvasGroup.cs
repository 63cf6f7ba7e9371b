// Stand-in for Unity's CanvasGroup: keeps interactable.
namespace UnityEngine {
	public class CanvasGroup : Behaviour {
		public bool interactable = true;
	}
}
