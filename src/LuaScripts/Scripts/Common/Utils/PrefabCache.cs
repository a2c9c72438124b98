/*
 * Pools prefab instances: each prefab gets an ObjectCacheInfo with a queue of inactive instances,
 * and PrefabCache maps prefabs to pools and each handed-out instance to its pool. Instantiate
 * reuses a queued instance or creates one, and DestroyObject deactivates the instance and queues
 * it instead of destroying it. Objects not handed out by Instantiate are ignored by DestroyObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectCacheInfo
{
    public Queue<GameObject> cacheObjects = new Queue<GameObject>();
    public GameObject prefab;

    public GameObject GetObject(Transform par)
    {
        GameObject obj = null;
        if (cacheObjects.Count > 0)
        {
            obj = cacheObjects.Dequeue();
        }

        // Unity's null check, so a queued instance destroyed elsewhere is replaced by a fresh one.
        if (!obj)
        {
            obj = Object.Instantiate(prefab, par);
        }
        obj.transform.parent = par;
        obj.transform.Reset();
        obj.SetActive(true);

        return obj;
    }

    public void DestroyObject(GameObject obj)
    {
        if (obj != null)
        {
            obj.SetActive(false);
            // Keeps a repeated DestroyObject from queuing the same instance twice.
            if (!cacheObjects.Contains(obj))
            {
                cacheObjects.Enqueue(obj);
            }
        }
    }
}

public class PrefabCache : SingletonObject<PrefabCache>
{
    Dictionary<GameObject, ObjectCacheInfo> mObjectCacheInfos = new Dictionary<GameObject, ObjectCacheInfo>();
    Dictionary<GameObject, ObjectCacheInfo> mActiveObjects = new Dictionary<GameObject, ObjectCacheInfo>();

    protected override void OnDestroy()
    {
        mObjectCacheInfos.Clear();
        mActiveObjects.Clear();

        base.OnDestroy();
    }

    public GameObject Instantiate(GameObject prefab, Transform par)
    {
        ObjectCacheInfo info = FindCacheInfo(prefab);
        var obj = info.GetObject(par);

        // Entries are never removed, so this map keeps every instance ever handed out; reuse only
        // overwrites the entry.
        mActiveObjects[obj] = info;
        return obj;
    }

    public void DestroyObject(GameObject obj)
    {
        if (mActiveObjects.ContainsKey(obj))
        {
            mActiveObjects[obj].DestroyObject(obj);
        }
    }

    ObjectCacheInfo FindCacheInfo(GameObject prefab)
    {
        if (mObjectCacheInfos.ContainsKey(prefab))
        {
            return mObjectCacheInfos[prefab];
        }
        ObjectCacheInfo sp = new ObjectCacheInfo();
        sp.prefab = prefab;
        mObjectCacheInfos[prefab] = sp;
        return sp;
    }
}
