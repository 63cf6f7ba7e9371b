// Stand-in for Unity's Vector4: a four-component value (mesh tangents).
namespace UnityEngine {
	public struct Vector4 {
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public override string ToString() => Mathf.Text("F1", x, y, z, w);
	}
}
