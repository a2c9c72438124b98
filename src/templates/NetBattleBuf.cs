/*
 * Handles buff traffic in battle. It sends the player's chosen scene-reward buff, forwards buff
 * add and remove notices to ActorNetMsgReceiverMgr when it exists, and changes a buff's layer on
 * an actor. A reward-buff list notice pauses the level, plays an exit effect on the local actor
 * and then opens the selection window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using NetIOLayer;

public class NetBattleBuf
{
    public static void SendCF_PVP_ChoseSceneRewardBuffId_Msg(int id)
    {
        NetIOLayer.CF_PVP_ChoseSceneRewardBuffId_Msg msg = new NetIOLayer.CF_PVP_ChoseSceneRewardBuffId_Msg();
        msg.data = id;
        Net.Get().Send(msg);
    }

    public static bool OnFC_PVP_AddBuffInst_Msg(NetIOLayer.FC_PVP_AddBuffInst_Msg msg)
    {
        if (SingletonObject<ActorNetMsgReceiverMgr>.Get() != null)
        {
            SingletonObject<ActorNetMsgReceiverMgr>.Get().OnFC_PVP_AddBuffInst_Msg(msg);
        }
        return false;
    }

    public static bool OnFC_PVP_RemoveBuffInst_Msg(NetIOLayer.FC_PVP_RemoveBuffInst_Msg msg)
    {
        if (SingletonObject<ActorNetMsgReceiverMgr>.Get() != null)
        {
            SingletonObject<ActorNetMsgReceiverMgr>.Get().OnFC_PVP_RemoveBuffInst_Msg(msg);
        }
        return false;
    }

    public static bool OnFC_PVP_SyncBuffInstLayer_Msg(NetIOLayer.FC_PVP_SyncBuffInstLayer_Msg msg)
    {
        Actor actor = SingletonObject<ActorMgr>.Get().FindActor(msg.data.actor_id);
        if (actor != null)
        {
            actor.nodeBuffList.ChangeBuffLayer(msg.data.buff_id, msg.data.layer);
        }
        return false;
    }

    public static bool OnFC_PVP_NoticeSceneRewardBuffList_Msg(NetIOLayer.FC_PVP_NoticeSceneRewardBuffList_Msg msg)
    {
        // The level is paused before the coroutine starts, so the pause covers the effect and the
        // delay before the window appears. The coroutine runs on the NetObject singleton because
        // this static class has no object of its own to host it.
        SingletonObject<LevelStartor>.Get().isPaused.value = true;
        SingletonObject<NetObject>.Get().StartCoroutine(NetBattleBuf.CoOnFC_PVP_NoticeSceneRewardBuffList_Msg(msg));
        return false;
    }

    private static IEnumerator CoOnFC_PVP_NoticeSceneRewardBuffList_Msg(NetIOLayer.FC_PVP_NoticeSceneRewardBuffList_Msg msg)
    {
        Actor actor = SingletonObject<ActorMgr>.Get().selfActor;
        if (actor != null)
        {
            // Waits for the exit effect to load on the local actor. With no local actor this step
            // is skipped, but the one-second delay still applies.
            yield return new AsyncPrefabLoader("EffectPublic", "tp_role_out", actor.transform);
            actor.PlayAudioClip("tp_role_out");
        }
        yield return new WaitForSeconds(1f);
        UIInterface.ShowUIBattleSelectBuffWindow(msg.data.data);
    }
}
