// Stand-in for Messenger, the outside messaging helper the scripts use; written from its callers in src/:
// AddListener(name, callback) with no argument or one typed argument, Broadcast(name[, arg]) calling them.
// Loading a scene (Host.SceneChanged) clears every listener.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Messenger {
	static readonly Dictionary<string, Delegate> listeners = new Dictionary<string, Delegate>();

	static Messenger() { Host.SceneChanged += listeners.Clear; }

	public static void AddListener(string eventType, Action handler) { Add(eventType, handler); }
	public static void AddListener<T>(string eventType, Action<T> handler) { Add(eventType, handler); }

	static void Add(string eventType, Delegate handler) {
		Delegate d;
		listeners.TryGetValue(eventType, out d);
		listeners[eventType] = Delegate.Combine(d, handler);
	}

	public static void Broadcast(string eventType) {
		Delegate d;
		if (listeners.TryGetValue(eventType, out d)) ((Action)d)();
	}

	public static void Broadcast<T>(string eventType, T arg) {
		Delegate d;
		if (listeners.TryGetValue(eventType, out d)) ((Action<T>)d)(arg);
	}
}
