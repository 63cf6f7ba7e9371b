// Stand-in for Unity's Bounds: an axis-aligned box (center and extents).
namespace UnityEngine {
	public struct Bounds {
		public Vector3 center, extents;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

		public override string ToString() => "Center: " + center + ", Extents: " + extents;
	}
}
