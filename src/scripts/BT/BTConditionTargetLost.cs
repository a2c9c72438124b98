/*
 * Condition that succeeds when the selected target is missing, hidden, dead, out of the actor's
 * range, or separated from the actor by a wall.
 */
using UnityEngine;

public class BTConditionTargetLost : BTNode
{
    public override EResult Do()
    {
        var target = SingletonObject<ActorSelectionMgr>.Get().GetSelectedActor();
        if (target == null
            || !target.IsVisible()
            || target.isDied
            || actor.IsTargetOurRange(target)
            || UtilPhy.IsCollideWall(actor.GetPos(), target.GetPos())
        )
        {
            return EResult.Success;
        }

        return EResult.Failed;
    }
}
