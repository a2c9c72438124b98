/*
 * Base for queued per-actor commands; subclasses apply their payload in Do.
 */
using NetIOLayer;

public class ActorNetMsg
{
    public virtual void Do(Actor actor)
    {
    }
}
