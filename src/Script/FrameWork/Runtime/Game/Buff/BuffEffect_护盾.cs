/// <summary>
/// 免疫伤害
/// </summary>
public class BuffEffect_护盾 :BuffEffect
{
    public override void Enter()
    {
        if (actor != null)
        {
            // absortHurt is a plain flag, set here and cleared in Leave; a null actor skips both.
            actor.property.absortHurt = true;
        }
    }

    public override void Leave()
    {
        if (actor != null)
        {
            actor.property.absortHurt = false;
        }
    }
}
