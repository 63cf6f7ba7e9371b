// Stand-in for Unity's Collider and BoxCollider: a box (center, size in local units) that Physics.Raycast hits.
namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
		public Vector3 center = new Vector3(0f, 0f, 0f);
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}
}
