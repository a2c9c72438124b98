/*
 * Condition that succeeds when a target is selected and lies outside the actor's range.
 */
using UnityEngine;

public class BTConditionTargetOutRange : BTNode
{
    public override EResult Do()
    {
        var target = SingletonObject<ActorSelectionMgr>.Get().GetSelectedActor();
        if (target != null && actor.IsTargetOurRange(target))
        {
            return EResult.Success;
        }

        return EResult.Failed;
    }
}
