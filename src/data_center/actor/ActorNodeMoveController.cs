/*
 * Reports the actor's movement to the PVP server. LateUpdate watches the nav steering target and
 * queues it as the next position whenever it changes. Queued positions are sent at most every 0.2
 * seconds of unscaled time, and only the latest one is kept. Stop sends an immediate message that
 * targets the current position once movement ends.
 */
using UnityEngine;

public class ActorNodeMoveController : ActorSubNode
{
    private bool mSendStopMsg = false;
    private float mSendTimer = 0;

    private bool mHaveNextPos = false;
    private Vector3 mNextPos;

    void LateUpdate()
    {
        if (actor != null && actor.motion.GetSpeed() > 0)
        {
            if (actor.motion.HasPath())
            {
                var pos = actor.motion.GetSteeringTarget();
                // Vector3 != uses Unity's approximate comparison, so tiny drift in the target is
                // not sent again.
                if (pos != mNextPos)
                {
                    SetNextPos(pos);
                    // Marks that a stop message is owed, because Stop only sends one after a
                    // change has been reported.
                    mSendStopMsg = true;
                }
            }
            else
            {
                Stop();
            }
        }

        mSendTimer -= Time.unscaledDeltaTime;
        if (mSendTimer <= 0)
        {
            mSendTimer = 0.2f;
            if (mHaveNextPos)
            {
                mHaveNextPos = false;
                SendMsg();
            }
        }
    }

    private void SetNextPos(Vector3 pos)
    {
        mNextPos = pos;
        mHaveNextPos = true;
    }

    private void SendMsg()
    {
        // curPos与下个转折点的距离, 即剩余距离
        var dis = Util.VecDis(actor.GetPos(), mNextPos);
        // 剩余时间
        float remainTime = dis / actor.motion.GetSpeed();
        if (remainTime >= 0)
        {
            // Sends the current position, the target and the travel time to it, so 4 units at
            // speed 2 gives 2 seconds.
            Net.Get().SendCF_PVP_SyncActorMove_Cmd(actor.GetGlobalID(), actor.GetPos(), mNextPos, remainTime);
        }
    }

    public void Stop()
    {
        if (mSendStopMsg)
        {
            mSendStopMsg = false;
            SetNextPos(actor.GetPos());
            SendMsg();
            // Clears the pending flag that SetNextPos set, so the throttled send does not repeat
            // this stop.
            mHaveNextPos = false;
        }
    }
}
