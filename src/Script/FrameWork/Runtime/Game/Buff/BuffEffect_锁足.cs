/// <summary>
/// 锁足久
/// 移速变为0
/// </summary>
public class BuffEffect_锁足 : BuffEffect
{
    public override void Enter()
    {
        if(actor != null)
        {
            // Sets motion speed directly to 0 instead of using a speed modifier, and stops the
            // current movement.
            actor.motion.SetSpeed(0f);
            actor.motion.StopMove();
        }
    }

    public override void Leave()
    {
        if (actor != null)
        {
            // Leave restores motion speed from the actor's current property speed.
            actor.motion.SetSpeed(actor.property.GetSpeed());
        }
    }
}
