/*
 * Condition that succeeds when an enemy lies within range of the actor; the selection is left
 * untouched.
 */
using UnityEngine;

public class BTConditionEnemyInRange : BTNode
{
    public float range = 4;

    public override EResult Do()
    {
        var target = SingletonObject<ActorMgr>.Get().FindNearestEnemy(actor, range, true);
        if (target != null)
        {
            return EResult.Success;
        }

        return EResult.Failed;
    }
}
