// Stand-in for Unity's Debug: Log/LogError print to the console and are recorded in Host.Log; drawing does nothing.
using System;

namespace UnityEngine {
	public static class Debug {
		static void Write(string text, string kind) { Host.Log.Add(text); Console.WriteLine(kind + text); }
		public static void Log(object message) => Write(message?.ToString() ?? "Null", "");
		public static void LogError(object message) => Write(message?.ToString() ?? "Null", "Error: ");
		public static void LogException(Exception exception) {
			Host.Log.Add(exception.GetType().Name + ": " + exception.Message);
			Console.WriteLine("Exception: " + exception);
		}
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f) { }
	}
}
