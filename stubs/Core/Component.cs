// Stand-in for Unity's Component: the part of a GameObject; forwards lookups and messages to it.
namespace UnityEngine {
	public class Component : Object {
		internal GameObject go;
		internal bool awoken, on, started;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public bool CompareTag(string t) => go.tag == t;

		// Called once per fixed step on every component of every active object, before the FixedUpdate messages.
		internal virtual void EngineFixedStep() { }

		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
	}
}
