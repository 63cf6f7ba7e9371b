// Stand-in for Unity's Object: name, "fake null" after Destroy, Destroy/Instantiate/FindObjectOfType.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		static int lastId;
		int id = ++lastId;
		string objName = "";
		internal bool destroyed;

		public virtual string name { get => objName; set => objName = value; }
		internal Object Duplicate() { var o = (Object)MemberwiseClone(); o.id = ++lastId; return o; }
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static bool operator ==(Object a, Object b) {
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (obj != null) Host.destroys.Add((obj, Time.timeD + t)); }
		/// <summary>
		/// On a child object this stub marks its root to survive scene loads, unlike Unity, which
		/// logs a warning that DontDestroyOnLoad only works for root GameObjects or components on
		/// them.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, position, rotation);

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) => Live(type).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => Live(typeof(T)).Cast<T>().ToArray();
		static IEnumerable<Object> Live(Type type) {
			foreach (var go in Host.objects.ToArray())
				if (go.activeInHierarchy) {
					if (type.IsInstanceOfType(go)) yield return go;
					foreach (var c in go.components) if (type.IsInstanceOfType(c)) yield return c;
				}
		}
	}
}
