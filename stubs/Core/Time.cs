// Stand-in for Unity's Time: scaled and unscaled clocks advanced by Host each frame; the fixed step inside FixedUpdate.
namespace UnityEngine {
	public static class Time {
		internal static double timeD, unscaledTimeD, fixedTimeD;
		static float dt;
		static bool inFixed;

		public static float time => (float)(inFixed ? fixedTimeD : timeD);
		public static float deltaTime => inFixed ? fixedDeltaTime : dt;
		public static float unscaledTime => (float)unscaledTimeD;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Reset() { timeD = unscaledTimeD = fixedTimeD = 0; dt = 0; inFixed = false; fixedDeltaTime = 0.02f; timeScale = 1f; frameCount = 0; }
		internal static void Advance(float frame) { frameCount++; unscaledTimeD += frame; dt = frame * timeScale; timeD += dt; }
		// True while another fixed step fits in the scaled time that has passed; enters it.
		internal static bool NextFixed() {
			inFixed = false;
			if (fixedTimeD + fixedDeltaTime > timeD + 1e-6) return false;
			fixedTimeD += fixedDeltaTime;
			return inFixed = true;
		}
	}
}
