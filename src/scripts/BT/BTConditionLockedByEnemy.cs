/*
 * Condition that succeeds for two seconds after lockedByEnemyTime was last set.
 */
using UnityEngine;

public class BTConditionLockedByEnemy : BTNode
{
    public override EResult Do()
    {
        if (Time.time - actor.lockedByEnemyTime < 2f)
        {
            return EResult.Success;
        }

        return EResult.Failed;
    }
}
