// Stand-in for Unity's Physics and RaycastHit: Raycast against the BoxColliders of active objects (axis-aligned boxes).
namespace UnityEngine {
	/// <summary>
	/// Only point, distance and collider are filled in this stub; Unity's RaycastHit also gives
	/// normal, transform and more.
	/// </summary>
	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = default;
			float best = maxDistance;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>()) {
				if (!box.enabled) continue;
				// Rotation is ignored here, unlike Unity, which tests the rotated box.
				Vector3 p = box.transform.position, s = box.transform.lossyScale;
				float[] c = { p.x + box.center.x * s.x, p.y + box.center.y * s.y, p.z + box.center.z * s.z };
				float[] h = { Mathf.Abs(box.size.x * s.x) / 2f, Mathf.Abs(box.size.y * s.y) / 2f, Mathf.Abs(box.size.z * s.z) / 2f };
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					if (d[i] == 0f) {
						if (o[i] < c[i] - h[i] || o[i] > c[i] + h[i]) enter = float.PositiveInfinity;
						continue;
					}
					float a = (c[i] - h[i] - o[i]) / d[i], b = (c[i] + h[i] - o[i]) / d[i];
					enter = Mathf.Max(enter, Mathf.Min(a, b));
					exit = Mathf.Min(exit, Mathf.Max(a, b));
				}
				// A ray that starts inside a box does not hit it, as in Unity.
				if (enter >= 0f && enter <= exit && enter <= best) {
					best = enter;
					hitInfo = new RaycastHit { point = ray.GetPoint(enter), distance = enter, collider = box };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
