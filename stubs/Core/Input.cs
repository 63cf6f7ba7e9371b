// Stand-in for Unity's Input: keys and mouse buttons pressed through Host (Down/Up true in the one frame the state changed), axes, mouse position.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly List<(KeyCode key, bool press)> queued = new List<(KeyCode, bool)>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		internal static void Queue(KeyCode key, bool press) => queued.Add((key, press));
		internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); queued.Clear(); axes.Clear(); }
		internal static void NextFrame() {
			down.Clear(); up.Clear();
			foreach (var (key, press) in queued)
				if (press ? held.Add(key) : held.Remove(key)) (press ? down : up).Add(key);
			queued.Clear();
		}

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);

		// Unity's default buttons: Fire1 is the left mouse button.
		public static bool GetButtonDown(string buttonName) => GetKeyDown(KeyCode.Mouse0);

		public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
		public static Vector3 mousePosition => Host.MousePosition;
	}
}
