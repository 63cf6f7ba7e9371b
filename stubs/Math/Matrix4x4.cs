// Stand-in for Unity's Matrix4x4: a value holder (camera projection matrices are only copied around), read and set by [row, column].
namespace UnityEngine {
	public struct Matrix4x4 {
		System.Numerics.Matrix4x4 m;

		public static Matrix4x4 zero => new Matrix4x4();
		public static Matrix4x4 identity => new Matrix4x4 { m = System.Numerics.Matrix4x4.Identity };

		public float this[int row, int column] { get => m[row, column]; set { m[row, column] = value; } }
		// Column-major index, as Unity's.
		public float this[int i] { get => m[i % 4, i / 4]; set { m[i % 4, i / 4] = value; } }
	}
}
