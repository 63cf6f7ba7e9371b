// Stand-in for Unity's Camera: orthographic view parameters kept as set, Camera.main, ScreenPointToRay for an orthographic camera looking down +z.
namespace UnityEngine {
	public class Camera : Behaviour {
		public bool orthographic;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public Matrix4x4 projectionMatrix;
		public RenderTexture targetTexture;
		float? fixedAspect;

		int TargetWidth => targetTexture != null ? targetTexture.width : Screen.width;
		int TargetHeight => targetTexture != null ? targetTexture.height : Screen.height;
		public int pixelWidth => (int)(TargetWidth * rect.width);
		public int pixelHeight => (int)(TargetHeight * rect.height);
		public float aspect { get => fixedAspect ?? (float)pixelWidth / pixelHeight; set => fixedAspect = value; }

		public static Camera main {
			get {
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		// The ray starts on the near plane (0.3 in front of the camera) under the screen point.
		public Ray ScreenPointToRay(Vector3 p) {
			float vx = (p.x - rect.x * TargetWidth) / pixelWidth * 2f - 1f, vy = (p.y - rect.y * TargetHeight) / pixelHeight * 2f - 1f;
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + vx * orthographicSize * aspect, c.y + vy * orthographicSize, c.z + 0.3f), new Vector3(0f, 0f, 1f));
		}
	}
}
