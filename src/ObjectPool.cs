using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps recycled instances of a prefab inactive for the next Spawn. A prefab that was never pooled
/// is simply instantiated; an object the pool did not spawn is destroyed on Recycle.
/// </summary>
public static class ObjectPool
{
	static Dictionary<Component, List<Component>> pooled = new Dictionary<Component, List<Component>>();
	static Dictionary<Component, Component> spawned = new Dictionary<Component, Component>();

	public static void CreatePool<T>(T prefab) where T : Component
	{
		if (!pooled.ContainsKey(prefab))
		{
			pooled[prefab] = new List<Component>();
		}
	}

	public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
	{
		List<Component> list;
		if (!pooled.TryGetValue(prefab, out list))
		{
			return (T)Object.Instantiate(prefab, position, rotation);
		}
		T obj = null;
		// Entries destroyed from outside since their recycle compare equal to null and are skipped.
		while (obj == null && list.Count > 0)
		{
			obj = (T)list[0];
			list.RemoveAt(0);
		}
		if (obj == null)
		{
			obj = (T)Object.Instantiate(prefab, position, rotation);
		}
		else
		{
			obj.transform.position = position;
			obj.transform.rotation = rotation;
			obj.gameObject.SetActive(true);
		}
		spawned[obj] = prefab;
		return obj;
	}

	public static void Recycle<T>(T obj) where T : Component
	{
		Component prefab;
		if (spawned.TryGetValue(obj, out prefab))
		{
			spawned.Remove(obj);
			pooled[prefab].Add(obj);
			obj.gameObject.SetActive(false);
		}
		else
		{
			Object.Destroy(obj.gameObject);
		}
	}

	/// <summary>
	/// Instances of the prefab waiting in the pool.
	/// </summary>
	public static int Count<T>(T prefab) where T : Component
	{
		List<Component> list;
		return pooled.TryGetValue(prefab, out list) ? list.Count : 0;
	}
}
