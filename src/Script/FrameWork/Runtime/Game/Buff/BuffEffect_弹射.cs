/// <summary>
/// 弹射
/// </summary>
public class BuffEffect_弹射: BuffEffect
{
    public override void Enter()
    {
        if (actor != null)
        {
            // reflectCount is set straight from info.a and ignores buff.layer; Leave puts it back
            // to 0.
            actor.property.reflectCount = info.a.intValue;
        }
    }

    public override void Leave()
    {
        if (actor != null)
        {
            actor.property.reflectCount = 0;
        }
    }
}
