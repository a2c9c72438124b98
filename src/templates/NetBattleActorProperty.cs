/*
 * Applies server updates to actor properties: current HP with optional floating numbers and death,
 * max HP forwarded to ActorNetMsgReceiverMgr, random-sequence resync, added enemy camps and the
 * local player's experience. Handlers that look an actor up by id skip ids with no local actor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using NetIOLayer;

public class NetBattleActorProperty
{
    public static bool OnFC_PVP_ActorCurHP_Msg(NetIOLayer.FC_PVP_ActorCurHP_Msg msg)
    {
        Actor actor = SingletonObject<ActorMgr>.Get().FindActor(msg.data.actor_id);
        if (actor != null)
        {
            // This is the difference from the HP still held. HP 100 with cur_hp 70 gives -30,
            // shown as damage unless the actor has immunityHurt; cur_hp 120 gives +20, shown in
            // green. A change of 0 falls into the immunity or damage branch.
            int changeHP = msg.data.cur_hp - actor.curHP.value;
            if (msg.data.pop_up == 1)
            {
                if (changeHP > 0)
                {
                    actor.nodeUI.ShowGreen(changeHP);
                }
                else if (actor.property.immunityHurt)
                {
                    actor.nodeUI.ShowImmunity();
                }
                else
                {
                    actor.nodeUI.ShowDamage(changeHP);
                }
            }
            actor.curHP.value = msg.data.cur_hp;
            if (actor.curHP.value <= 0)
            {
                actor.OnDied();
            }
        }
        return false;
    }

    public static bool OnFC_PVP_ActorMaxHP_Msg(NetIOLayer.FC_PVP_ActorMaxHP_Msg msg)
    {
        if (SingletonObject<ActorNetMsgReceiverMgr>.Get() != null)
        {
            SingletonObject<ActorNetMsgReceiverMgr>.Get().OnFC_PVP_ActorMaxHP_Msg(msg);
        }
        return false;
    }

    public static bool OnFC_PVP_NoticeActorNextRandIndex_Msg(NetIOLayer.FC_PVP_NoticeActorNextRandIndex_Msg msg)
    {
        Actor actor = SingletonObject<ActorMgr>.Get().FindActor(msg.data.actor_id);
        if (actor != null)
        {
            actor.SetRandGroup(msg.data.rand_sequence_id, (int)msg.data.next_rand_index);
        }
        return false;
    }

    public static bool OnFC_PVP_ActorAddEnemyCamp_Msg(NetIOLayer.FC_PVP_ActorAddEnemyCamp_Msg msg)
    {
        Actor actor = SingletonObject<ActorMgr>.Get().FindActor(msg.data.actor_id);
        if (null != actor) {
            actor.AddEnemyCamps(msg.data.enemy_camp);
        }
        return true;
    }

    public static bool OnFC_PVP_NoticeRewardPlayerExp_Msg(NetIOLayer.FC_PVP_NoticeRewardPlayerExp_Msg msg)
    {
        if (SingletonObject<ActorMgr>.Get() != null && SingletonObject<ActorMgr>.Get().selfActor != null)
        {
            // Assigns the total sent by the server rather than adding to the current value.
            SingletonObject<ActorMgr>.Get().selfActor.exp.value = msg.data;
        }
        return false;
    }
}
