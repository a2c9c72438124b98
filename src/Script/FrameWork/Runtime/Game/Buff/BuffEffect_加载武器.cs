/// <summary>
/// 加载武器
/// </summary>
public class BuffEffect_加载武器: BuffEffect
{
    public override void Enter()
    {
        if (actor != null)
        {
            // Adds the weapon named by info.a and passes info.b's integer value; nothing happens
            // without an actor.
            actor.AddWeapon(info.a.strValue, info.b.intValue);
        }
    }

    public override void Leave()
    {
        if (actor != null)
        {
            actor.RemoveWeapon(info.a.strValue);
        }
    } 
}
