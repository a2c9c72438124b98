/*
 * Hides the actor on Enter and shows it again on Leave; a null actor is skipped.
 */
using UnityEngine;

/// <summary>
/// 隐身
/// </summary>
public class BuffEffect_隐身 : BuffEffect
{
    public override void Enter()
    {
        if (actor != null)
        {
            actor.SetVisible(false);
        }
    }

    public override void Leave()
    {
        if (actor != null)
        {
            actor.SetVisible(true);
        }
    }
}
