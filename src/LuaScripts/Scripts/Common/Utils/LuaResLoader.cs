/*
 * Instance wrapper around ResLoader's static instantiate and destroy calls, reached through the
 * shared instance field. The overloads taking a type string instantiate the prefab and return
 * GetAnyComponentToLua for that type, or null when no object is produced.
 */
using UnityEngine;

public class LuaResLoader
{
    /// <summary>
    /// Created once at type initialization and shared by all callers.
    /// </summary>
    public static LuaResLoader instance = new LuaResLoader();

    public GameObject LoadInstance(
        GameObject prefab,
        Transform par)
    {
        return ResLoader.LoadInstance(prefab, par);
    }

    public void DestroyObject(GameObject obj)
    {
        ResLoader.DestroyObject(obj);
    }

    public GameObject LoadInstance(GameObject prefab)
    {
        return ResLoader.LoadInstance(prefab);
    }
    public object LoadInstance(
        GameObject prefab,
        Transform par,
        string type)
    {
        GameObject obj = ResLoader.LoadInstance(prefab, par);
        return obj != null ? obj.GetAnyComponentToLua(type) : null;
    }

    public object LoadInstance(
        GameObject prefab,
        string type)
    {
        GameObject obj = ResLoader.LoadInstance(prefab);
        return obj != null ? obj.GetAnyComponentToLua(type) : null;
    }
}
