/*
 * Dodge action that moves the actor for maxRunTime seconds in a direction taken toward
 * actor.RandPos(1), then stops, enters cooldown and succeeds.
 */
using UnityEngine;

public class BTActionShun : BTNodeCD
{
    public float maxRunTime = 1;

    private float mRunTime = 0;
    private Vector3 mDir;

    public override EResult Do()
    {
        if (mRunTime <= 0)
        {
            mRunTime = maxRunTime;
            mDir = (actor.RandPos(1) - actor.GetPos()).normalized;
        }

        mRunTime -= Time.deltaTime;

        if (mRunTime > 0)
        {
            actor.SetCurSkillType(EActorSkill.Null);
            // The goal is recomputed one unit ahead each frame, so the actor keeps heading the
            // same way.
            actor.motion.StartMove(actor.GetPos() + mDir);
            return EResult.Running;
        }

        actor.motion.StopMove();
        EnterCD();
        return EResult.Success;
    }
}
