// Stand-in for Unity's Renderer: enabled and the material kept as set (material gives this renderer its own copy, as in Unity).
namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;

		public Material material {
			get {
				if (sharedMaterial != null && !ReferenceEquals(sharedMaterial.owner, this))
					sharedMaterial = new Material(sharedMaterial) { owner = this };
				return sharedMaterial;
			}
			set => sharedMaterial = value;
		}
	}
}
