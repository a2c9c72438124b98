/*
 * Base behaviour-tree node: a component holding its actor and an active flag, whose Do succeeds
 * and which never cools by default.
 */
using UnityEngine;

public class BTNode : MonoBehaviour
{
    [HideInInspector]
    public Actor actor;

    public bool isActive = true;

    public enum EResult
    {
        Failed,
        Running,
        Success,
    }

    public virtual EResult Do()
    {
        return EResult.Success;
    }

    public virtual bool IsCooling()
    {
        return false;
    }
}
