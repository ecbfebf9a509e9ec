// Stand-in for the ObjectPool helper: pools of instantiated copies of a prefab component, inactive while pooled; Spawn reuses, Recycle returns.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    // prefab -> its pooled (inactive) copies
    static readonly Dictionary<Component, List<Component>> pooled = new Dictionary<Component, List<Component>>(ReferenceEqualityComparer.Instance);
    // spawned copy -> the prefab whose pool it returns to
    static readonly Dictionary<Component, Component> spawned = new Dictionary<Component, Component>(ReferenceEqualityComparer.Instance);

    public static void CreatePool<T>(this T prefab) where T : Component
    {
        CreatePool(prefab, 0);
    }

    // Calling it again (e.g. after a scene load) drops destroyed copies and fills up to the size again.
    public static void CreatePool<T>(this T prefab, int initialPoolSize) where T : Component
    {
        List<Component> list;
        if (!pooled.TryGetValue(prefab, out list))
        {
            list = new List<Component>();
            pooled[prefab] = list;
        }
        list.RemoveAll(c => c == null);
        while (list.Count < initialPoolSize)
        {
            Component copy = (Component)Object.Instantiate(prefab);
            copy.gameObject.SetActive(false);
            list.Add(copy);
        }
    }

    public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
    {
        return Spawn(prefab, position, prefab.transform.rotation);
    }

    // Without a pool for the prefab this is a plain Instantiate.
    public static T Spawn<T>(this T prefab, Vector3 position, Quaternion rotation) where T : Component
    {
        List<Component> list;
        if (!pooled.TryGetValue(prefab, out list))
            return (T)Object.Instantiate(prefab, position, rotation);
        Component copy = null;
        while (copy == null && list.Count > 0)
        {
            copy = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
        }
        if (copy == null)
            copy = (Component)Object.Instantiate(prefab);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.gameObject.SetActive(true);
        spawned[copy] = prefab;
        return (T)copy;
    }

    // A copy that did not come from a pool is destroyed.
    public static void Recycle<T>(this T obj) where T : Component
    {
        Component prefab;
        List<Component> list;
        if (spawned.Remove(obj, out prefab) && pooled.TryGetValue(prefab, out list))
        {
            obj.gameObject.SetActive(false);
            list.Add(obj);
        }
        else
        {
            Object.Destroy(obj.gameObject);
        }
    }
}
