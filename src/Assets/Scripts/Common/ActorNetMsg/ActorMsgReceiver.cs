/*
 * Queues messages for one actor until that actor is attached, then applies them in arrival order;
 * after that, messages apply at once.
 */
using System.Collections.Generic;

public class ActorMsgReceiver
{
    private Actor mActor;

    private List<ActorNetMsg> mNetMsgs = new List<ActorNetMsg>();

    /// <summary>
    /// Passing null keeps the queue for later.
    /// </summary>
    public void SetActor(Actor actor)
    {
        mActor = actor;
        if (mActor != null)
        {
            foreach (ActorNetMsg current in mNetMsgs)
            {
                current.Do(mActor);
            }
            mNetMsgs.Clear();
        }
    }

    public void PushMsg(ActorNetMsg msg)
    {
        if (mActor != null)
        {
            msg.Do(mActor);
        }
        else
        {
            mNetMsgs.Add(msg);
        }
    }
}
