/*
 * Instantiates a prefab under the circle object and returns it either as a typed component or, for
 * Lua callers, as a component looked up by type name; Clear destroys every child of the circle.
 */
using UnityEngine;

[XLua.LuaCallCSharp]
public class UICircleSlot : MonoBehaviour
{
    public GameObject prefab;
    public GameObject circle;

    public T LoadPrefab<T>() where T : MonoBehaviour
    {
        return ResLoader.LoadInstance<T>(prefab, circle.gameObject.transform);
    }

    public object LoadPrefab(string typeName)
    {
        GameObject target = ResLoader.LoadInstance(prefab, circle.gameObject.transform);
        if(target != null)
        {
            return target.GetAnyComponentToLua(typeName);
        }
        return null;
    }

    public void Clear()
    {
        for (int i = 0; i < circle.gameObject.transform.childCount; ++i)
        {
            ResLoader.DestroyObject(circle.gameObject.transform.GetChild(i).gameObject);
        }
    }
}
