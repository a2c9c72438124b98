/// <summary>
/// Adds info.a as a value modifier to dodge rate at the layer cached on Enter; Leave applies its
/// negation with that layer.
/// </summary>
public class BuffEffect_闪避率变更值 : BuffEffect
{
    int mLayer;
    public override void Enter()
    {
        mLayer = buff.layer;
      
        actor.property.SetModifierValue(EActorProperty.DodgePercent, info.a.floatValue, mLayer);
    }

    public override void Leave()
    {
        base.OnTrigger();
        actor.property.SetModifierValue(EActorProperty.DodgePercent, -info.a.floatValue, mLayer);
    }
}
