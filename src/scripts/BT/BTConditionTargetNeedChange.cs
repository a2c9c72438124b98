/*
 * Condition that succeeds only when the selected target is farther than range and another enemy
 * lies within range; it never changes the selection itself. No selection fails.
 */
using UnityEngine;

public class BTConditionTargetNeedChange : BTNode
{
    public float range = 4;

    public override EResult Do()
    {
        var target = SingletonObject<ActorSelectionMgr>.Get().GetSelectedActor();
        if (target != null && Util.VecDis(actor.GetPos(), target.GetPos()) > range)
        {
            var newTarget = SingletonObject<ActorMgr>.Get().FindNearestEnemy(actor, range, true);
            if (newTarget != null)
            {
                return EResult.Success;
            }
            return EResult.Failed;
        }

        return EResult.Failed;
    }
}
