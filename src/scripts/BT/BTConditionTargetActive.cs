/*
 * Condition that succeeds when the selected target exists, is alive and is visible.
 */
using UnityEngine;

public class BTConditionTargetActive : BTNode
{
    public override EResult Do()
    {
        Actor target = SingletonObject<ActorSelectionMgr>.Get().GetSelectedActor();
        if (target != null && !target.isDied && target.IsVisible())
        {
            return EResult.Success;
        }

        return EResult.Failed;
    }
}
