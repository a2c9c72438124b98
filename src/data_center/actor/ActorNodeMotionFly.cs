/*
 * Moves an actor in a straight line at constant speed by interpolating its position over time,
 * with no pathfinding. NavStartMove records the start and destination and derives the travel time
 * from distance and the current speed, so NavSetSpeed should come first. Update then advances the
 * elapsed time each frame and places the actor along the line. Once the time is used up,
 * NavStopMove clears the move.
 */
using UnityEngine;

public class ActorNodeMotionFly : ActorNodeMotion
{
    private Vector3 mFrom = Vector3.zero;
    private Vector3 mDest = Vector3.zero;
    private float mMoveSpeed = 0;
    private float mTotalTime = 0;
    private float mCurTime = 0;
    private bool mCanRotate = true;
    private bool mIsEnabled = true;

    protected override void NavInit()
    {
    }
    protected override float NavGetRemainingDistance()
    {
        return Util.VecDis(actor.GetPos(), mDest);
    }
    protected override Vector3 NavGetSteeringTarget()
    {
        return mDest;
    }
    protected override bool NavHasPath()
    {
        // A move counts as active only while its total time is positive and not yet used up;
        // NavStopMove zeroes the total, which ends it.
        return (mTotalTime > 0 && mCurTime < mTotalTime);
    }
    protected override void NavSetSpeed(float f)
    {
        mMoveSpeed = f;
    }
    protected override float NavGetSpeed()
    {
        return mMoveSpeed;
    }
    protected override void NavSetRotationEnable(bool f)
    {
        mCanRotate = f;
    }
    protected override bool NavIsRotationEnabled()
    {
        return mCanRotate;
    }
    protected override void NavSetEnabled(bool f)
    {
        mIsEnabled = f;
    }
    protected override bool NavIsRunning()
    {
        return NavHasPath() && mIsEnabled;
    }
    protected override void NavStartMove(Vector3 dest)
    {
        mFrom = actor.GetPos();
        mDest = dest;
        mCurTime = 0;
        // For example, a distance of 10 at speed 5 gives 2 seconds.
        mTotalTime = Util.VecDis(actor.GetPos(), dest) / mMoveSpeed;
        if (mCanRotate)
        {
            actor.TurnToTargetPos(dest);
        }
    }
    protected override void NavStopMove()
    {
        mFrom = actor.GetPos();
        mDest = actor.GetPos();
        mCurTime = 0;
        mTotalTime = 0;
    }
    protected override void NavSetPos(Vector3 pos)
    {
        actor.transform.position = pos;
    }
    protected override void Update()
    {
        base.Update();
        if (mIsEnabled && mTotalTime > 0)
        {
            mCurTime += Time.deltaTime;
            if (mCurTime >= mTotalTime)
            {
                NavStopMove();
            }
            else
            {
                // lerp主要用于过渡效果, 避免技能连续释放时, 玩家出现瞬间移动的视觉效果
                float rate = mCurTime / mTotalTime;
                actor.SetPos(Vector3.Lerp(mFrom, mDest, rate));
            }
        }
    }
}
