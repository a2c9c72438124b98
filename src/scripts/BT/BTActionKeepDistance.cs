/*
 * Behaviour-tree action that runs the actor toward an escape point found within range, timing the
 * run as distance divided by speed, then stops, enters cooldown and succeeds.
 */
using UnityEngine;

public class BTActionKeepDistance : BTNodeCD
{
    public float range = 8;

    private float mRunTime = 0;
    private Vector3 mPoint;

    public override EResult Do()
    {
        if (mRunTime <= 0)
        {
            SingletonObject<ActorMgr>.Get().FindEscapePoint(actor, range, 5f, out mPoint);
            // E.g. 6 units at speed 3 gives 2 seconds of Running.
            mRunTime = Util.VecDis(mPoint, actor.GetPos()) / actor.property.GetSpeed();
        }

        mRunTime -= Time.deltaTime;

        if (mRunTime > 0)
        {
            actor.SetCurSkillType(EActorSkill.Null);
            actor.motion.StartMove(mPoint);
            return EResult.Running;
        }

        actor.motion.StopMove();
        EnterCD();
        return EResult.Success;
    }
}
