/*
 * Awake stores the component in a static field that Get returns, and OnDestroy resets the field to
 * null. Each closed type T has its own field.
 */
using UnityEngine;
using XLua;

[LuaCallCSharp(XLua.GenFlag.No)]
public class SingletonObject<T> : MonoBehaviour where T : UnityEngine.MonoBehaviour
{
    protected static T instance;
    public static T Get()
    {
        return instance;
    }

    protected virtual void Awake()
    {
        instance = this as T;
    }

    protected virtual void OnDestroy()
    {
        instance = default(T);
    }
}
