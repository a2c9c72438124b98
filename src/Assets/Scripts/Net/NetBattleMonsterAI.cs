/*
 * Applies server-driven monster AI commands to local actors, which it looks up by id in ActorMgr.
 * Each handler does nothing when the actor is missing. Attach and detach are forwarded to
 * ActorNetMsgReceiverMgr, but only when that singleton exists. Every handler returns false on each
 * path.
 */
using System.Xml.Serialization;
using UnityEngine;

using NetIOLayer;
using Google.Protobuf;

public class NetBattleMonsterAI
{
    public static bool OnFC_PVP_AIMoveToPos_Cmd(FC_PVP_AIMoveToPos_Cmd msg)
    {
        Actor actor = SingletonObject<ActorMgr>.Get().FindActor(msg.data.actor_id);
        if (null != actor)
        {
            // The current skill is cleared even for a dead actor, but speed and move target are
            // only applied to a living one. Both values are converted from their network form with
            // Util.NetToLocal.
            actor.SetCurSkillType(EActorSkill.Null);
            if (!actor.isDied)
            {
                actor.motion.SetSpeed(Util.NetToLocal(msg.data.speed));
                actor.motion.StartMove(Util.NetToLocal(msg.data.pos));
            }
        }

        return false;
    }

    public static bool OnFC_PVP_AIAttach_Cmd(FC_PVP_AIAttach_Cmd msg)
    {
        if (null != SingletonObject<ActorNetMsgReceiverMgr>.Get())
        {
            SingletonObject<ActorNetMsgReceiverMgr>.Get().OnFC_PVP_AIAttach_Cmd(msg);
        }

        return false;
    }

    public static bool OnFC_PVP_AIDetach_Cmd(FC_PVP_AIDetach_Cmd msg)
    {
        if (null != SingletonObject<ActorNetMsgReceiverMgr>.Get())
        {
            SingletonObject<ActorNetMsgReceiverMgr>.Get().OnFC_PVP_AIDetach_Cmd(msg);
        }

        return false;
    }

    public static bool OnFC_PVP_AIStopMove_Cmd(FC_PVP_AIStopMove_Cmd msg)
    {
        // Here msg.data is the actor id itself, while the move command carries a struct.
        Actor actor = SingletonObject<ActorMgr>.Get().FindActor(msg.data);
        if (null != actor)
        {
            actor.motion.StopMove();
        }

        return false;
    }

    public static bool OnFC_PVP_AIStartAlertTarget_Cmd(FC_PVP_AIStartAlertTarget_Cmd msg)
    {
        Actor selfActor = SingletonObject<ActorMgr>.Get().FindActor(msg.data.self_actor_id);
        Actor targetActor = SingletonObject<ActorMgr>.Get().FindActor(msg.data.target_actor_id);
        // Alert audio plays only when both actors are found; if either is missing, the actor's
        // current alert target stays as it was.
        if (null != selfActor && null != targetActor)
        {
            selfActor.SetAlertTarget(targetActor);
            SingletonObject<SoundMgr>.Get().PlayAlertAudio(selfActor);
        }

        return false;
    }

    public static bool OnFC_PVP_AIStopAlertTarget_Cmd(FC_PVP_AIStopAlertTarget_Cmd msg)
    {
        Actor selfActor = SingletonObject<ActorMgr>.Get().FindActor(msg.data);
        if (null != selfActor)
        {
            // Passing null clears the target that the start-alert handler set.
            selfActor.SetAlertTarget(null);
        }

        return false;
    }
}
