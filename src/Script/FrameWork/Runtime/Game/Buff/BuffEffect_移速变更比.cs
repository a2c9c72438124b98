/// <summary>
/// Scales speed by info.a at the cached layer and adds info.a to the run animation speed. Leave
/// negates the modifier but sets run speed back to 1.
/// </summary>
public class BuffEffect_移速变更比 : BuffEffect
{
    int mLayer;
    public override void Enter()
    {
        mLayer = buff.layer;
        actor.property.SetModifierScale(EActorProperty.Speed, info.a.floatValue, mLayer);
        actor.nodeModel.animatorParams.runSpeed += info.a.floatValue;
    }

    public override void Leave()
    {
        base.OnTrigger();
        actor.property.SetModifierScale(EActorProperty.Speed, -info.a.floatValue, mLayer);
        actor.nodeModel.animatorParams.runSpeed = 1;
    }

}
