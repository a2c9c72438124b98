/*
 * Sets the actor's penetrateTarget to 10 on Enter and resets it to 0 on Leave.
 */
using UnityEngine;

/// <summary>
/// 穿透目标
/// </summary>
public class BuffEffect_穿透目标 : BuffEffect
{
    public override void Enter()
    {
        actor.property.penetrateTarget = 10;//穿透数量 
    }

    public override void Leave()
    {
        actor.property.penetrateTarget = 0;
    }
}
