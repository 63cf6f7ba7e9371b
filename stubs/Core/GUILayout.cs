// Stand-in for Unity's GUILayout: Label records its text in Host.Labels (the texts of the last frame's OnGUI).
namespace UnityEngine {
	public static class GUILayout {
		public static void Label(string text) => Host.Labels.Add(text);
	}
}
