/// <summary>
/// Adds info.a as a scale modifier to cooldown change at the layer cached on Enter; Leave applies
/// the negated value with that layer.
/// </summary>
public class BuffEffect_冷却时间变更比 : BuffEffect
{
    int mLayer;
    public override void Enter()
    {
        mLayer = buff.layer;
        actor.property.SetModifierScale(EActorProperty.CDTimeChangePercent, info.a.floatValue, mLayer);
    }

    public override void Leave()
    {
        base.OnTrigger();
        actor.property.SetModifierScale(EActorProperty.CDTimeChangePercent, -info.a.floatValue, mLayer);
    }
}
