/*
 * Disables the actor's physics collider while the effect lasts and enables it again on Leave,
 * skipping a null actor.
 */
using UnityEngine;

/// <summary>
/// 隐藏碰撞盒
/// 不接收伤害
/// </summary>
public class BuffEffect_隐藏碰撞盒 : BuffEffect
{
    public override void Enter()
    {
        if (actor != null)
        {

            actor.SetPhyColliderEnabled(false);
        }
    }

    public override void Leave()
    {
        if (actor != null)
        {
            actor.SetPhyColliderEnabled(true);
        }
    }
}
