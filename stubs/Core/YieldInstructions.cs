// Stand-in for Unity's YieldInstruction, WaitForSeconds, Coroutine and AsyncOperation: what a coroutine can wait for.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what it waits for.
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal string name;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool stopped, done;
		internal int frame;
		internal double until;
		internal Coroutine waitFor;
		internal AsyncOperation op;
		internal Coroutine() { }
	}

	// A scene load requested by SceneManager.LoadSceneAsync; done at the end of the frame (when activation is allowed).
	public class AsyncOperation : YieldInstruction {
		internal string scene;
		internal LoadSceneMode mode;
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}
}
