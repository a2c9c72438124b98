/// <summary>
/// Adds info.a as a scale modifier to defence at the layer cached on Enter; Leave applies the
/// negated value with that layer.
/// </summary>
public class BuffEffect_防御变更比 : BuffEffect
{
    int mLayer;
    public override void Enter()
    {
        mLayer = buff.layer;
        actor.property.SetModifierScale(EActorProperty.Defence, info.a.floatValue, mLayer);
    }

    public override void Leave()
    {
        base.OnTrigger();
        actor.property.SetModifierScale(EActorProperty.Defence, -info.a.floatValue, mLayer);
    }
}
