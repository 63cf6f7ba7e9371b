// Stand-in for Unity's Renderer: enabled and the material (sharedMaterial) kept as set.
namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;
	}
}
