/*
 * Scales attack by info.a at the buff's layer, and an info.a of 0 falls back to the skill's damage
 * parameter. The value and layer are cached so Leave subtracts the same amount.
 */
using UnityEngine;

public class BuffEffect_攻击变更比 : BuffEffect
{
    float mChangeValue;
    int mLayer; 
    public override void Enter()
    {
        mLayer = buff.layer;
        mChangeValue = info.a.floatValue;
        if(mChangeValue == 0f)
        {
            mChangeValue = buff.actor.property.GetSkillDamageParam((int)buff.GetSkillIndex());
        }
        actor.property.SetModifierScale(EActorProperty.Atk, mChangeValue, mLayer);
    }

    public override void Leave()
    {
        actor.property.SetModifierScale(EActorProperty.Atk, -mChangeValue, mLayer);
    }
}
