// Stand-in for Unity's CanvasGroup: keeps alpha, interactable and blocksRaycasts.
namespace UnityEngine {
	public class CanvasGroup : Behaviour {
		public float alpha = 1f;
		public bool interactable = true, blocksRaycasts = true;
	}
}
