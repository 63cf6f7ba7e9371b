// Stand-in for Unity's message dispatch: finds message methods by name (any visibility, on the type or its bases) and calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	internal static class Messages {
		static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// The method named name; with an argument the one-parameter form is preferred, the zero-parameter one is taken anyway.
		static MethodInfo Pick(Type type, string name, bool withArg) {
			if (cache.TryGetValue((type, name, withArg), out var found)) return found;
			var ms = new List<MethodInfo>();
			for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
				ms.AddRange(t.GetMethods(All).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
			var zero = ms.FirstOrDefault(m => m.GetParameters().Length == 0);
			return cache[(type, name, withArg)] = withArg ? ms.FirstOrDefault(m => m.GetParameters().Length == 1) ?? zero : zero;
		}

		// Calls the method and returns what it returned; found is false when the component has no such method.
		internal static object Invoke(Component c, string name, object value, bool withArg, out bool found) {
			var m = Pick(c.GetType(), name, withArg);
			found = m != null;
			if (m == null) return null;
			var ps = m.GetParameters();
			var args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}
		internal static object Invoke(Component c, string name, object value, bool withArg) => Invoke(c, name, value, withArg, out _);

		// Calls a message; one that returns an IEnumerator runs as a coroutine, as Unity does.
		internal static bool Call(Component c, string name, object value = null, bool withArg = false) {
			var r = Invoke(c, name, value, withArg, out bool found);
			if (r is IEnumerator e && c is MonoBehaviour mb) Host.Run(mb, e, null);
			return found;
		}
	}
}
