// Stand-in for Unity's SceneManager, Scene and LoadSceneMode: scene loads, done at the end of the frame.
// A Single load destroys the scene's objects (not DontDestroyOnLoad ones or prefabs), makes the scene active (empty: there
// are no scene files) and raises sceneLoaded.
namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single, Additive }

	public struct Scene {
		public string name { get; internal set; }
	}

	public static class SceneManager {
		public static event System.Action<Scene, LoadSceneMode> sceneLoaded;
		internal static void Loaded(string name, LoadSceneMode mode) => sceneLoaded?.Invoke(new Scene { name = name }, mode);
		internal static void Clear() => sceneLoaded = null;
		public static Scene GetActiveScene() => new Scene { name = Host.sceneName };
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(sceneName, mode);
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) {
			var op = new AsyncOperation { scene = sceneName, mode = mode };
			Host.loads.Add(op);
			return op;
		}
	}
}
