/*
 * Condition that succeeds when the linked cooldown node is not cooling.
 */
using UnityEngine;

public class BTConditionCDReady : BTNode
{
    public BTNodeCD cdNode;

    public override EResult Do()
    {
        if (cdNode.IsCooling())
        {
            return EResult.Failed;
        }

        return EResult.Success;
    }
}
