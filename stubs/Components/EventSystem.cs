// Stand-in for Unity's EventSystem: EventSystem.current and the selected GameObject kept as set.
namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour {
		public static EventSystem current { get; set; }
		public GameObject currentSelectedGameObject { get; private set; }

		void OnEnable() => current = this;
		public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
	}
}
