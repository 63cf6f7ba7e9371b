// Stand-in for Unity's MonoBehaviour: the base of scripts; coroutines, Invoke, print.
using System.Collections;
using System.Linq;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) => Host.Run(this, routine, null);
		public Coroutine StartCoroutine(string methodName, object value = null) =>
			Host.Run(this, (IEnumerator)Messages.Invoke(this, methodName, value, true), methodName);
		public void StopCoroutine(string methodName) { foreach (var c in Host.routines) if (c.owner == this && c.name == methodName) c.stopped = true; }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stopped = true; }
		public void StopCoroutine(IEnumerator routine) { foreach (var c in Host.routines) if (c.owner == this && c.stack.Contains(routine)) c.stopped = true; }
		public void StopAllCoroutines() { foreach (var c in Host.routines) if (c.owner == this) c.stopped = true; }

		public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Call { owner = this, name = methodName, due = Time.timeD + time, frame = Time.frameCount });
		public void CancelInvoke() => Host.invokes.RemoveAll(i => i.owner == this);
		public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => i.owner == this && i.name == methodName);
		public bool IsInvoking() => Host.invokes.Any(i => i.owner == this);
		public bool IsInvoking(string methodName) => Host.invokes.Any(i => i.owner == this && i.name == methodName);

		public static void print(object message) => Debug.Log(message);
	}
}
