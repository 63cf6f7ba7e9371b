// Stand-in for Unity's MonoBehaviour: the base of scripts; coroutines, Invoke.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) => Host.Run(this, routine, null);
		public Coroutine StartCoroutine(string methodName, object value = null) =>
			Host.Run(this, (IEnumerator)Messages.Invoke(this, methodName, value, true), methodName);
		public void StopCoroutine(string methodName) { foreach (var c in Host.routines) if (c.owner == this && c.name == methodName) c.stopped = true; }
		public void StopAllCoroutines() { foreach (var c in Host.routines) if (c.owner == this) c.stopped = true; }

		/// <summary>
		/// Unity also offers InvokeRepeating, CancelInvoke and IsInvoking; this stub has only the
		/// one-shot Invoke.
		/// </summary>
		public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Call { owner = this, name = methodName, due = Time.timeD + time, frame = Time.frameCount });
	}
}
