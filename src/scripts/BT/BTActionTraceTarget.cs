/*
 * Chase action that moves toward the selected target, failing and stopping if the target is gone
 * or dead, and succeeding once it is within 0.8 range.
 */
using UnityEngine;

public class BTActionTraceTarget : BTNode
{
    private float mRunningTime;
    public override EResult Do()
    {
        Actor target = SingletonObject<ActorSelectionMgr>.Get().GetSelectedActor();
        if (target == null || target.isDied)
        {
            actor.motion.StopMove();
            mRunningTime = 0;
            return EResult.Failed;
        }

        // Requiring over 0.5 s of chasing means a target already in range still yields Running for
        // the first frames.
        if (actor.IsTargetInRange(target, 0.8f) && mRunningTime>0.5f)
        {
            actor.motion.StopMove();
            mRunningTime = 0;
            return EResult.Success;
        }

        actor.SetCurSkillType(EActorSkill.Null);
        actor.motion.StartMove(target.GetPos());

        mRunningTime += Time.deltaTime;

        return EResult.Running;
    }
}
