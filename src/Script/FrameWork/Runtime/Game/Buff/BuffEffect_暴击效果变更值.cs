/// <summary>
/// Adds info.a as a value modifier to critical effect at the layer cached on Enter; Leave applies
/// its negation with that layer.
/// </summary>
public class BuffEffect_暴击效果变更值 : BuffEffect
{
    int mLayer;
    public override void Enter()
    {
        mLayer = buff.layer;
        actor.property.SetModifierValue(EActorProperty.CriticalEffect, info.a.floatValue, mLayer);
    }

    public override void Leave()
    {
        base.OnTrigger();
        actor.property.SetModifierValue(EActorProperty.CriticalEffect, -info.a.floatValue, mLayer);
    }
}
