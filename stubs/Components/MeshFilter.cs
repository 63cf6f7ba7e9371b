// Stand-in for Unity's MeshFilter: keeps its mesh (mesh and sharedMesh are the same here).
namespace UnityEngine {
	public class MeshFilter : Component {
		public Mesh sharedMesh;
		public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
	}
}
