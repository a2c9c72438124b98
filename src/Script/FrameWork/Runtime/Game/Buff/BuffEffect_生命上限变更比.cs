/// <summary>
/// Adds info.a as a scale modifier to HP at the layer cached on Enter; Leave applies the negated
/// value with that layer.
/// </summary>
public class BuffEffect_生命上限变更比 : BuffEffect
{
    int mLayer;

    public override void Enter()
    {
        mLayer = buff.layer;

        actor.property.SetModifierScale(EActorProperty.HP, info.a.floatValue, mLayer);

    }

    public override void Leave()
    {
        base.OnTrigger();
        actor.property.SetModifierScale(EActorProperty.HP, -info.a.floatValue, mLayer);
    }

}
