// Stand-in for Unity's Instantiate: clones a GameObject hierarchy; references into the cloned hierarchy point at the clone.
// Engine components (namespace UnityEngine*) get all their fields copied; scripts get Unity's serialized fields (public or
// [SerializeField]; not [NonSerialized], readonly or delegates), arrays, List<T> and [Serializable] classes deep-copied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	internal static class Cloner {
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null) {
				var copy = original.Duplicate();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var clone = Copy(go, null, map);
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) Fields(c, pair.Value, map, 0);
			clone.name = go.name + "(Clone)";
			clone.transform.position = position ?? go.transform.position;
			clone.transform.rotation = rotation ?? go.transform.rotation;
			Host.RefreshTree(clone);
			return map[original];
		}

		static GameObject Copy(GameObject go, Transform parent, Dictionary<Object, Object> map) {
			var c = new GameObject(go.name) { tag = go.tag, layer = go.layer, self = go.self };
			map[go] = c;
			map[go.transform] = c.transform;
			c.transform.localPosition = go.transform.localPosition;
			c.transform.localRotation = go.transform.localRotation;
			c.transform.localScale = go.transform.localScale;
			if (parent != null) { c.transform.parentT = parent; parent.children.Add(c.transform); }
			foreach (var comp in go.components) {
				if (comp is Transform) continue;
				var n = (Component)Activator.CreateInstance(comp.GetType(), true);
				if (n is Behaviour b) b.isEnabled = ((Behaviour)comp).isEnabled;
				c.Attach(n);
				map[comp] = n;
			}
			foreach (var child in go.transform.children) Copy(child.gameObject, c.transform, map);
			return c;
		}

		// The types of obj from its own down to (not including) the stand-in's Component/Behaviour/MonoBehaviour or object.
		static IEnumerable<Type> Chain(Type type) {
			for (var t = type; t != null && t != typeof(object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				yield return t;
		}
		static bool Engine(Type t) => t.Namespace != null && t.Namespace.StartsWith("UnityEngine");

		static void Fields(object from, object to, Dictionary<Object, Object> map, int depth) {
			foreach (var t in Chain(from.GetType()))
				foreach (var f in t.GetFields(All)) {
					if (Engine(t)) f.SetValue(to, f.GetValue(from) is Object o && map.TryGetValue(o, out var m) ? m : f.GetValue(from));
					else if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
						f.SetValue(to, Deep(f.GetValue(from), map, depth));
				}
		}
		static bool Serializable(Type t) {
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.Namespace != null && t.Namespace.StartsWith("System")) return false;
			return Engine(t) || t.IsDefined(typeof(SerializableAttribute), false);
		}
		static object Deep(object v, Dictionary<Object, Object> map, int depth) {
			switch (v) {
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case Array a:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(Deep(a.GetValue(i), map, depth), i);
					return arr;
				case IList l when v.GetType().IsGenericType:
					var list = (IList)Activator.CreateInstance(v.GetType());
					foreach (var x in l) list.Add(Deep(x, map, depth));
					return list;
			}
			var type = v.GetType();
			// Past nesting depth 7 an object is shared with the original rather than copied;
			// Unity's Instantiate never shares a serialized class instance.
			if (type.IsValueType || type == typeof(string) || Engine(type) || depth > 7) return v;
			var copy = type.GetConstructor(All & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
			Fields(v, copy, map, depth + 1);
			return copy;
		}
	}
}
