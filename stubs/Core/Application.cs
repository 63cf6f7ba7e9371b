// Stand-in for Unity's Application: always playing; Quit is recorded in Host.Quit.
namespace UnityEngine {
	public static class Application {
		public static bool isPlaying => true;
		public static void Quit() => Host.Quit = true;
	}
}
