// Stand-in for Unity's LineRenderer: keeps its positions (the array is replaced on change, never shared by clones).
namespace UnityEngine {
	public class LineRenderer : Renderer {
		Vector3[] positions = new Vector3[0];

		public int positionCount { get => positions.Length; set { var a = new Vector3[value]; System.Array.Copy(positions, a, Mathf.Min(value, positions.Length)); positions = a; } }
		public void SetVertexCount(int count) => positionCount = count;
		public void SetPosition(int index, Vector3 position) { var a = (Vector3[])positions.Clone(); a[index] = position; positions = a; }
		public Vector3 GetPosition(int index) => positions[index];
	}
}
