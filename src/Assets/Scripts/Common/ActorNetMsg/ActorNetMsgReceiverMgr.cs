/*
 * Routes incoming PVP messages to per-actor receivers keyed by global actor id. Receivers are
 * created on demand, so a message that arrives before its actor exists is buffered and replayed
 * when OnActorCreated attaches the actor. Each handler wraps its message in the matching
 * ActorNetMsg subclass and pushes it to the receiver.
 */
using NetIOLayer;
using System.Collections.Generic;

public class ActorNetMsgReceiverMgr : SingletonObject<ActorNetMsgReceiverMgr>
{
    /// <summary>
    /// One receiver per global id; an entry lives from the first message or the actor's creation
    /// until the actor is removed.
    /// </summary>
    private Dictionary<int, ActorMsgReceiver> mActorMsgReceivers = new Dictionary<int, ActorMsgReceiver>();

    /// <summary>
    /// Never returns null: a missing id gets a new empty receiver stored under it.
    /// </summary>
    private ActorMsgReceiver GetReceiver(int id)
    {
        if (mActorMsgReceivers.ContainsKey(id))
        {
            return mActorMsgReceivers[id];
        }
        ActorMsgReceiver actorMsgReceiver = new ActorMsgReceiver();
        mActorMsgReceivers[id] = actorMsgReceiver;
        return actorMsgReceiver;
    }

    public void OnActorCreated(Actor actor)
    {
        ActorMsgReceiver receiver = GetReceiver(actor.GetGlobalID());
        if (receiver != null)
        {
            receiver.SetActor(actor);
        }
    }

    /// <summary>
    /// Dropping the entry discards any messages not yet applied; a later message with the same id
    /// starts a fresh receiver.
    /// </summary>
    public void OnActorRemoved(Actor actor)
    {
        if (mActorMsgReceivers.ContainsKey(actor.GetGlobalID()))
        {
            mActorMsgReceivers.Remove(actor.GetGlobalID());
        }
    }

    /// <summary>
    /// AI attach and detach commands carry the actor id directly as their data.
    /// </summary>
    public void OnFC_PVP_AIAttach_Cmd(FC_PVP_AIAttach_Cmd msg)
    {
        ActorMsgReceiver receiver = GetReceiver(msg.data);
        if (receiver != null)
        {
            ActorNetMsg_FC_PVP_AIAttach_Cmd actorNetMsg_FC_PVP_AIAttach_Cmd = new ActorNetMsg_FC_PVP_AIAttach_Cmd();
            actorNetMsg_FC_PVP_AIAttach_Cmd.msg = msg;
            receiver.PushMsg(actorNetMsg_FC_PVP_AIAttach_Cmd);
        }
    }

    public void OnFC_PVP_AIDetach_Cmd(FC_PVP_AIDetach_Cmd msg)
    {
        ActorMsgReceiver receiver = GetReceiver(msg.data);
        if (receiver != null)
        {
            ActorNetMsg_FC_PVP_AIDetach_Cmd actorNetMsg_FC_PVP_AIDetach_Cmd = new ActorNetMsg_FC_PVP_AIDetach_Cmd();
            actorNetMsg_FC_PVP_AIDetach_Cmd.msg = msg;
            receiver.PushMsg(actorNetMsg_FC_PVP_AIDetach_Cmd);
        }
    }

    public void OnFC_PVP_ActorMaxHP_Msg(FC_PVP_ActorMaxHP_Msg msg)
    {
        ActorMsgReceiver receiver = GetReceiver(msg.data.actor_id);
        if (receiver != null)
        {
            ActorNetMsg_FC_PVP_ActorMaxHP_Msg actorNetMsg_FC_PVP_ActorMaxHP_Msg = new ActorNetMsg_FC_PVP_ActorMaxHP_Msg();
            actorNetMsg_FC_PVP_ActorMaxHP_Msg.msg = msg;
            receiver.PushMsg(actorNetMsg_FC_PVP_ActorMaxHP_Msg);
        }
    }

    public void OnFC_PVP_AddBuffInst_Msg(FC_PVP_AddBuffInst_Msg msg)
    {
        // Routed to the buff's target actor, not to its raiser.
        ActorMsgReceiver receiver = GetReceiver(msg.data.target_actor_id);
        if (receiver != null)
        {
            ActorNetMsg_FC_PVP_AddBuffInst_Msg actorNetMsg_FC_PVP_AddBuffInst_Msg = new ActorNetMsg_FC_PVP_AddBuffInst_Msg();
            actorNetMsg_FC_PVP_AddBuffInst_Msg.msg = msg;
            receiver.PushMsg(actorNetMsg_FC_PVP_AddBuffInst_Msg);
        }
    }

    public void OnFC_PVP_RemoveBuffInst_Msg(FC_PVP_RemoveBuffInst_Msg msg)
    {
        ActorMsgReceiver receiver = GetReceiver(msg.data.actor_id);
        if (receiver != null)
        {
            ActorNetMsg_FC_PVP_RemoveBuffInst_Msg actorNetMsg_FC_PVP_RemoveBuffInst_Msg = new ActorNetMsg_FC_PVP_RemoveBuffInst_Msg();
            actorNetMsg_FC_PVP_RemoveBuffInst_Msg.msg = msg;
            receiver.PushMsg(actorNetMsg_FC_PVP_RemoveBuffInst_Msg);
        }
    }
}
