// Stand-in for Unity's Behaviour: a component that can be enabled or disabled (OnEnable/OnDisable follow).
namespace UnityEngine {
	public class Behaviour : Component {
		internal bool isEnabled = true;
		public bool enabled { get => isEnabled; set { if (isEnabled == value) return; isEnabled = value; Host.Refresh(this); } }
		public bool isActiveAndEnabled => isEnabled && go.activeInHierarchy;
	}
}
