// Stand-in for Unity's engine loop: the one stand-in-only API, used by tests and the example (never by src/).
//   Host.NewScene(name = "Test")  destroys every object, DontDestroyOnLoad ones and prefabs too (OnDisable/OnDestroy run, so
//                                 registries kept by OnEnable/OnDisable empty); resets Time (time 0, timeScale 1), FrameTime,
//                                 input, mouse, axes, Screen 1280x720, Cursor, Log, Labels, Quit, SceneManager.sceneLoaded;
//                                 makes `name` the active scene; raises SceneChanged.
//   Host.FrameTime                unscaled seconds per frame (1/60).
//   Host.Frame(count = 1)         runs frames; Host.Seconds(s) runs frames until s unscaled seconds have passed.
//   Host.Press(key)/Release(key)  take effect at the next frame (GetKeyDown/GetKeyUp true in that frame).
//   Host.MousePosition            Input.mousePosition, in screen pixels. Host.SetAxis(name, v): Input.GetAxisRaw(name) (kept until set again).
//   Host.NewPrefab(name)          a GameObject kept out of the loop, its children too (Instantiate of it gives a live object).
//   Host.Log, Host.Labels, Host.Quit   Debug.Log* texts; GUILayout.Label texts of the last frame; Application.Quit was called.
//   Host.SetScreen(w, h)          Screen.width/height.
// A frame: Time advances; input; Start of new behaviours; fixed steps of Time.fixedDeltaTime scaled seconds (EngineFixedStep on
// every component, then FixedUpdate); Update; coroutines; Invoke; LateUpdate; OnWillRenderObject (objects with an enabled
// Renderer); OnGUI; pending Destroys (OnDisable, OnDestroy); pending scene loads. An exception thrown by a message or a
// coroutine is logged (Debug.LogException) and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class Host {
		public static float FrameTime = 1f / 60f;
		public static List<string> Log = new List<string>();
		public static List<string> Labels = new List<string>();
		public static bool Quit;
		public static Vector3 MousePosition;
		internal static event Action SceneChanged;

		internal class Call { public MonoBehaviour owner; public string name; public double due; public int frame; }
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static string sceneName = "Test";

		public static void NewScene(string name = "Test") {
			foreach (var go in objects.ToArray()) if (go.transform.parentT is null) DestroyNow(go);
			objects.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear(); loads.Clear();
			Time.Reset(); Input.Reset();
			FrameTime = 1f / 60f; MousePosition = Vector3.zero; SetScreen(1280, 720); Cursor.visible = true;
			Log.Clear(); Labels.Clear(); Quit = false;
			sceneName = name;
			SceneManager.Clear();
			SceneChanged?.Invoke();
		}
		public static void Press(KeyCode key) => Input.Queue(key, true);
		public static void Release(KeyCode key) => Input.Queue(key, false);
		public static void SetAxis(string name, float value) => Input.axes[name] = value;
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static GameObject NewPrefab(string name) {
			var go = new GameObject(name) { prefab = true };
			RefreshTree(go);
			return go;
		}

		public static void Frame(int count = 1) { for (int i = 0; i < count; i++) Step(); }
		public static void Seconds(float seconds) {
			double end = Time.unscaledTimeD + seconds - 1e-6;
			while (Time.unscaledTimeD < end) Step();
		}

		static void Step() {
			Time.Advance(FrameTime);
			Input.NextFrame();
			Send(Live(), "Start", true);
			while (Time.NextFixed()) {
				var live = Live();
				foreach (var c in live) if (c.on) c.EngineFixedStep();
				Send(live, "FixedUpdate", true);
			}
			Send(Live(), "Update", true);
			foreach (var r in routines.ToArray())
				if (!r.stopped && !r.done && r.frame < Time.frameCount) {
					if ((r.waitFor == null || r.waitFor.done) && (r.op == null || r.op.isDone) && Time.timeD + 1e-6 >= r.until) Resume(r);
				}
			foreach (var i in invokes.ToArray())
				if (i.due <= Time.timeD + 1e-6 && i.frame < Time.frameCount && invokes.Remove(i) && !i.owner.destroyed)
					if (!Messages.Call(i.owner, i.name)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
			Send(Live(), "LateUpdate", false);
			Send(Live().Where(c => c.go.components.Any(r => r is Renderer rr && rr.enabled)).ToList(), "OnWillRenderObject", false);
			Labels.Clear();
			Send(Live(), "OnGUI", false);
			foreach (var d in destroys.ToArray())
				if (d.due <= Time.timeD + 1e-6) { destroys.Remove(d); DestroyNow(d.obj); }
			foreach (var op in loads.ToArray())
				if (op.allowSceneActivation) { loads.Remove(op); Load(op); }
			routines.RemoveAll(r => r.stopped || r.done);
		}

		static List<Component> Live() => Object.FindObjectsOfType<Component>().ToList();
		// Sends a loop message to the enabled behaviours; with start, Start comes first for those that have not started.
		static void Send(List<Component> live, string message, bool start) {
			foreach (var c in live) {
				if (!(c is Behaviour) || !c.on || !c.started && !start) continue;
				if (!c.started) { c.started = true; Messages.Call(c, "Start"); if (!c.on) continue; }
				if (message != "Start") Messages.Call(c, message);
			}
		}

		// Brings a component up to date with its object's state: Awake once when live, OnEnable/OnDisable on changes.
		internal static void Refresh(Component c) {
			if (c.destroyed) return;
			if (!c.awoken && c.go.activeInHierarchy) { c.awoken = true; if (c is Behaviour) Messages.Call(c, "Awake"); }
			bool live = c.go.activeInHierarchy, on = live && (!(c is Behaviour b) || b.isEnabled);
			if (on != c.on) { c.on = on; if (c is Behaviour) Messages.Call(c, on ? "OnEnable" : "OnDisable"); }
			if (!live && c is MonoBehaviour mb) mb.StopAllCoroutines();
		}
		internal static void RefreshTree(GameObject go) {
			foreach (var c in go.components.ToArray()) Refresh(c);
			foreach (var t in go.transform.children.ToArray()) RefreshTree(t.gameObject);
		}

		internal static void DestroyNow(Object obj) {
			if (obj == null) return;
			if (obj is Transform t) obj = t.gameObject;
			var comps = new List<Component>();
			if (obj is GameObject go) go.Collect(comps, true);
			else if (obj is Component one) comps.Add(one);
			else { obj.destroyed = true; return; }
			foreach (var c in comps) if (c.on) { c.on = false; if (c is Behaviour) Messages.Call(c, "OnDisable"); }
			foreach (var c in comps) {
				if (c.awoken && c is Behaviour) Messages.Call(c, "OnDestroy");
				c.destroyed = true;
				if (c is MonoBehaviour mb) mb.StopAllCoroutines();
				invokes.RemoveAll(i => i.owner == c);
				if (!(obj is GameObject)) c.go.components.Remove(c);
			}
			if (obj is GameObject root) {
				root.transform.parentT?.children.Remove(root.transform);
				Mark(root);
			}
		}
		static void Mark(GameObject go) {
			go.destroyed = true;
			objects.Remove(go);
			foreach (var t in go.transform.children) Mark(t.gameObject);
		}

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine, string name) {
			if (routine == null) return null;
			if (!owner.go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, name = name };
			c.stack.Push(routine);
			routines.Add(c);
			Resume(c);
			return c;
		}
		// Runs a coroutine to its next yield; a yielded IEnumerator runs nested; at the end, those waiting for it go on.
		static void Resume(Coroutine c) {
			c.frame = Time.frameCount; c.waitFor = null; c.op = null; c.until = 0;
			while (c.stack.Count > 0) {
				if (c.stopped) return;
				var e = c.stack.Peek();
				try { if (!e.MoveNext()) { c.stack.Pop(); continue; } }
				catch (Exception x) { Debug.LogException(x); c.stopped = true; return; }
				switch (e.Current) {
					case IEnumerator nested: c.stack.Push(nested); continue;
					case WaitForSeconds w: c.until = Time.timeD + w.seconds; return;
					case Coroutine other: c.waitFor = other; return;
					case AsyncOperation op: c.op = op; return;
					default: return;
				}
			}
			c.done = true;
			foreach (var r in routines.ToArray()) if (r.waitFor == c && !r.stopped) Resume(r);
		}

		static void Load(AsyncOperation op) {
			if (op.mode == LoadSceneMode.Single) {
				foreach (var go in objects.ToArray())
					if (!go.destroyed && go.transform.parentT is null && !go.keep && !go.prefab) DestroyNow(go);
				sceneName = op.scene;
				SceneChanged?.Invoke();
			}
			op.isDone = true;
			SceneManager.Loaded(op.scene, op.mode);
		}
	}
}
