// Stand-in for Unity's MeshRenderer: a Renderer that draws its MeshFilter's mesh (nothing is drawn here).
namespace UnityEngine {
	public class MeshRenderer : Renderer { }
}
