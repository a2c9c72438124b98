/*
 * Holds who cast a skill, its target actor and its target position; the target actor can be
 * replaced later, but the user is set only through Init.
 */
using UnityEngine;

public class SkillRuntimeInfo
{    
    Actor mUser;
    Actor mTargetActor;
    Vector3 mTargetPos;    

    public EActorSkill skillIndex;

    public float range = 100;

    public void Init(Actor user, Actor targetActor, Vector3 targetPos)
    {
        mUser = user;
        mTargetActor = targetActor;
        mTargetPos = targetPos;
    }

    public Actor user
    {
        get { return mUser; }
    }

    public Actor targetActor
    {
        get { return mTargetActor; }
        set { mTargetActor = value; }
    }

    public Vector3 targetPos
    {
        get { return mTargetPos; }
    }

    public Vector3 autoPos
    {
        get
        {
            // A set target actor wins over the stored position, so this value follows the actor as
            // it moves.
            if(mTargetActor != null)
            {
                return mTargetActor.GetPos();
            }

            return mTargetPos;
        }
    }
}
