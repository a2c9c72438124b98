/*
 * Sets the actor's immunityHurt flag on Enter and clears it on Leave; with no actor assigned,
 * neither hook does anything.
 */
using UnityEngine;

/// <summary>
/// 免疫技能状态
/// </summary>
public class BuffEffect_ImmunityHurt : BuffEffect
{
    public override void Enter()
    {
        if (actor != null)
        {
            actor.property.immunityHurt = true;
        }
    }

    public override void Leave()
    {
        if (actor != null)
        {
            actor.property.immunityHurt = false;
        }
    }
}
