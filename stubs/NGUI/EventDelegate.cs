// Stand-in for NGUI's EventDelegate: a handler wired to a widget event: a method named on a target behaviour, with the objects given as its arguments (as prefabs wire them); a call is logged "[ngui] -> Type.Method".
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;
    public Object[] parameters;

    EventDelegate() { }   // for Instantiate's copy of a prefab's handlers

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    // Calls the handler; false when there is nothing to call.
    public bool Execute()
    {
        if (target == null || string.IsNullOrEmpty(methodName))
            return false;
        int argc = parameters == null ? 0 : parameters.Length;
        for (System.Type t = target.GetType(); t != null; t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name == methodName && m.GetParameters().Length == argc)
                {
                    Debug.Log("[ngui] -> " + target.GetType().Name + "." + methodName);
                    m.Invoke(target, argc == 0 ? null : parameters);
                    return true;
                }
            }
        }
        Debug.LogError("EventDelegate: " + target.GetType().Name + "." + methodName + " not found");
        return false;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;
        foreach (EventDelegate d in list.ToArray())
        {
            if (d != null)
                d.Execute();
        }
    }
}
