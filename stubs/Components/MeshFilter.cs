// Stand-in for Unity's MeshFilter: keeps its mesh (sharedMesh).
namespace UnityEngine {
	public class MeshFilter : Component {
		public Mesh sharedMesh;
	}
}
