// Stand-in for Unity's Screen: the window size in pixels (1280x720 unless Host.SetScreen changes it).
namespace UnityEngine {
	public static class Screen {
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}
}
