using UnityEngine;

public static class MonoExtension
{
    static public Transform FuzzyFindChild(this Transform trans, string name)
    {
        if (trans.name.Contains(name))
            return trans;

        for (int i = 0; i < trans.childCount; ++i)
        {
            Transform transChild = FuzzyFindChild(trans.GetChild(i), name);
            if (transChild != null)
                return transChild;
        }
        return null;
    }

    static public Transform FindObjectByName(this Transform transform, string name)
    {
        return FindObject(transform, name);
    }

    static private Transform FindObject(Transform from, string name)
    {
        Transform ret = from.Find(name);
        if (ret != null)
            return ret;

        for (int i = 0; i < from.transform.childCount; ++i)
        {
            Transform transChild = FindObject(from.transform.GetChild(i), name);
            if (transChild != null)
                return transChild;
        }
        return null;
    }

    static public void Reset(this Transform transform)
    {
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }

    static public GameObject ReActive(this GameObject gameObject)
    {
        gameObject.SetActive(false);
        gameObject.SetActive(true);
        return gameObject;
    }

    static public LuaBehaviour GetLuaBehaviour(this GameObject gameObject, string name)
    {
#if _LUA_SUPPORT
        var comps = gameObject.GetComponents<LuaBehaviour>();
        foreach (var comp in comps)
        {
            if (comp.table != null && comp.className == name)
            {
                return comp;
            }
        }
#endif
        return null;
    }

    static public Component GetAnyComponent(this GameObject gameObject, string name)
    {
#if _LUA_SUPPORT
        var luaBehaviour = gameObject.GetLuaBehaviour(name);
        if (luaBehaviour != null)
        {
            return luaBehaviour;
        }
#endif
        return gameObject.GetComponent(name);
    }

    static public object GetAnyComponentToLua(this GameObject gameObject, string name)
    {
#if _LUA_SUPPORT
        var luaBehaviour = gameObject.GetLuaBehaviour(name);
        if (luaBehaviour != null)
        {
            return luaBehaviour.table;
        }
#endif
        return gameObject.GetComponent(name);
    }
}
