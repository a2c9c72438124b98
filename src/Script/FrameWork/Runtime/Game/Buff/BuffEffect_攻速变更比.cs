/*
 * Scales attack speed by the value from GetBufParam at the layer cached on entry. After each
 * change, it pushes the recomputed attack speed to the model's skill animation speed.
 */
using UnityEngine;

public class BuffEffect_攻速变更比 : BuffEffect
{
    int mLayer;
    float mChangeValue;
    public override void Enter()
    {
        mLayer = buff.layer;
        mChangeValue = info.a.GetBufParam(buff);
        actor.property.SetModifierScale(EActorProperty.AtkSpeed, mChangeValue, mLayer);
        actor.nodeModel.SetAnimatorSkillSpeed0(actor.property.GetAttackSpeed());
    }

    public override void Leave()
    {
        base.OnTrigger();
        actor.property.SetModifierScale(EActorProperty.AtkSpeed, -mChangeValue, mLayer);
        actor.nodeModel.SetAnimatorSkillSpeed0(actor.property.GetAttackSpeed());
    }
}
