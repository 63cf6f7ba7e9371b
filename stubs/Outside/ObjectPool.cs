// Stand-in for ObjectPool, the outside pooling helper the scripts use; written from its callers in src/:
// CreatePool(prefab, count), prefab.Spawn(position, rotation) and obj.Recycle() (extension methods on
// GameObject). Spawn reuses a recycled instance of the prefab's pool, else instantiates one; Recycle
// deactivates an instance back into its pool (one spawned from no pool is destroyed). Instances destroyed
// meanwhile are never handed out again. Loading a scene (Host.SceneChanged) clears the pools.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool {
	// prefab -> its inactive instances; live instance -> its prefab (by reference: destroyed objects compare as null).
	static readonly Dictionary<GameObject, List<GameObject>> pooled = new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);
	static readonly Dictionary<GameObject, GameObject> spawned = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);

	static ObjectPool() { Host.SceneChanged += () => { pooled.Clear(); spawned.Clear(); }; }

	public static void CreatePool(GameObject prefab, int initialPoolSize) {
		if (pooled.ContainsKey(prefab)) return;
		var list = new List<GameObject>();
		pooled[prefab] = list;
		for (int i = 0; i < initialPoolSize; i++) {
			GameObject obj = Object.Instantiate(prefab);
			obj.SetActive(false);
			list.Add(obj);
		}
	}

	public static GameObject Spawn(this GameObject prefab, Vector3 position, Quaternion rotation) {
		List<GameObject> list;
		if (!pooled.TryGetValue(prefab, out list))
			return Object.Instantiate(prefab, position, rotation);
		GameObject obj = null;
		while (obj == null && list.Count > 0) {
			obj = list[list.Count - 1];
			list.RemoveAt(list.Count - 1);
		}
		if (obj == null) {
			obj = Object.Instantiate(prefab, position, rotation);
		} else {
			obj.transform.position = position;
			obj.transform.rotation = rotation;
			obj.SetActive(true);
		}
		spawned[obj] = prefab;
		return obj;
	}

	public static void Recycle(this GameObject obj) {
		GameObject prefab;
		if (spawned.TryGetValue(obj, out prefab)) {
			spawned.Remove(obj);
			obj.SetActive(false);
			pooled[prefab].Add(obj);
		} else {
			Object.Destroy(obj);
		}
	}
}
