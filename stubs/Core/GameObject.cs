// Stand-in for Unity's GameObject: components, tag, active state, AddComponent (honouring RequireComponent), Find, messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Unity's GameObject also has CompareTag, GetComponents, BroadcastMessage and
	/// SendMessageUpwards, which this stub lacks.
	/// </summary>
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true, prefab, keep;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject(string name, params Type[] components) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Host.objects.Add(this);
			foreach (var t in components) AddComponent(t);
		}
		internal void Attach(Component c) { c.go = this; components.Add(c); }

		public bool activeSelf => self;
		// Active up the hierarchy, ignoring whether the root is a prefab.
		internal bool Chain => self && (transform.parent is null || transform.parent.gameObject.Chain);
		public bool activeInHierarchy => !destroyed && Chain && !transform.root.gameObject.prefab;
		public void SetActive(bool value) {
			if (self == value) return;
			self = value;
			Host.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (t != null && GetComponent(t) == null) AddComponent(t);
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Host.Refresh(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			var list = new List<T>();
			if (includeInactive || Chain) Collect(list, includeInactive);
			return list.ToArray();
		}
		internal void Collect<T>(List<T> list, bool all) {
			list.AddRange(components.OfType<T>());
			foreach (var t in transform.children) if (all || t.gameObject.self) t.gameObject.Collect(list, all);
		}
		public T GetComponentInParent<T>() {
			for (var t = transform; t != null; t = t.parent)
				if (t.gameObject.Chain && t.gameObject.GetComponent(typeof(T)) is T found) return found;
			return default;
		}

		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			if (!activeInHierarchy) return;
			bool found = false;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) found |= Messages.Call(c, methodName, value, true);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) {
			var parts = name.Split('/');
			return Host.objects.FirstOrDefault(go => go.activeInHierarchy && PathIs(go.transform, parts));
		}
		static bool PathIs(Transform t, string[] parts) {
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent) {
				if (parts[i] == "") return i == 0 && t == null;
				if (t == null || t.name != parts[i]) return false;
			}
			return true;
		}
		/// <summary>
		/// With a tag that is not defined, this stub gives null here and an empty array from
		/// FindGameObjectsWithTag, unlike Unity, which throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
	}
}
