/*
 * Action that selects the actor manager's nearest enemy; when none exists the selection is set to
 * null and the action fails.
 */
using UnityEngine;

public class BTActionSelectTarget : BTNode
{
    public override EResult Do()
    {
        Actor target = SingletonObject<ActorMgr>.Get().FindSelfNearestEnemy();
        SingletonObject<ActorSelectionMgr>.Get().SetSelectecActor(target);
        if (target != null)
        {
            return EResult.Success;
        }

        return EResult.Failed;
    }
}
