/*
 * Handles battle NPCs: activation, interaction, shop and statue item lists, gear groups and jump
 * points. The interaction and list requests first check the local actor's isActivated and
 * interactiveLeftCount, which the activation and attribute broadcasts keep current. When a check
 * fails, the error code is shown locally and nothing is sent. Opening a shop or statue window
 * sends the list request, and the later list broadcast goes to whichever of those windows is
 * visible.
 */
using System.Xml.Serialization;
using UnityEngine;

using NetIOLayer;
using Google.Protobuf;

public class NetBattleNPC
{
    public static bool OnFC_PVP_NPCActivation_Msg(FC_PVP_NPCActivation_Msg msg)
    {
        Actor actor = SingletonObject<ActorMgr>.Get().FindActor(msg.data);
        // The interact and pull-list requests refuse to send while this value is 0.
        if (actor)
            actor.isActivated.value = 1;

        return true;
    }

    public static void SendCF_PVP_NPCInteractive_Cmd(int id, int param)
    {
        Actor actor = SingletonObject<ActorMgr>.Get().FindActor(id);
        if (null == actor)
            return;
        // A blocked request shows the error through ProcessErrorResponse and returns without
        // sending. For the count, 1 left passes, while 0 or any negative value blocks.
        if (actor.isActivated.value == 0)
        {
            Net.Get().ProcessErrorResponse(EResponseCode.NPCNotActivation);
            return;
        }
        if (actor.interactiveLeftCount.value <= 0)
        {
            Net.Get().ProcessErrorResponse(EResponseCode.NPCInteractiveCountLimited);
            return;
        }

        CF_PVP_NPCInteractive_Cmd msg = new CF_PVP_NPCInteractive_Cmd();
        msg.data.npc_actor_id = id;
        msg.data.interactive_param = param;
        Net.Get().Send(msg);
    }

    // 服务端返回触发NPC交互返回
    public static bool OnFC_PVP_NPCInteractive_Msg(FC_PVP_NPCInteractive_Msg msg)
    {
        // An error code is reported here, but the statue window is only asked to close on Success.
        if (msg.data.response_code != EResponseCode.Success)
        {
            Net.Get().ProcessErrorResponse(msg.data.response_code);
        }

        UIWindow win = SingletonObject<UI>.Get().FindWindow(EWindow.UIBattleNPCStatueWindow);
        if (win && msg.data.response_code == EResponseCode.Success) {
            // The NPC id is passed so the window itself decides whether the reply concerns the NPC
            // it shows.
            win.CallFunc("CheckAndClose", msg.data.npc_actor_id);
        }

        return true;
    }

    // 广播NPC交互属性
    public static bool OnFC_PVP_NoticeNPCInteractiveAttribute_Msg(FC_PVP_NoticeNPCInteractiveAttribute_Msg msg)
    {
        Actor actor = SingletonObject<ActorMgr>.Get().FindActor(msg.data.npc_actor_id);
        if (null != actor)
        {
            // These values feed the left-count check made before each interact or list request.
            actor.interactiveLeftCount.value = msg.data.interactive_left_count;
            actor.interactiveCDSeconds.value = msg.data.interactive_cd_seconds;
        }

        return true;
    }
        
    // 广播机关组状态变化
    public static bool OnFC_PVP_NoticeGearState_Msg(FC_PVP_NoticeGearState_Msg msg)
    {
        // The same group id and state value go to both obstacles and switches, so both follow one
        // group state.
        SingletonObject<ActorMgr>.Get().SetObstacleState(msg.data.gear_group_id, msg.data.gear_state_value);
        SingletonObject<ActorMgr>.Get().SetSwitchState(msg.data.gear_group_id, msg.data.gear_state_value);
        return true;
    }

    public static bool OnFC_PVP_DoneSacrificeHouse_Msg(FC_PVP_DoneSacrificeHouse_Msg msg)
    {
        return true;
    }

    // 请求召唤售卖列表
    public static async void SendCF_PVP_PullNPCSellItemList_Msg(int id)
    {
        // The checks are the same as in the interact request. Because the method is async void, it
        // returns to its caller at the first await, so the caller cannot wait for the window or
        // the request.
        Actor actor = SingletonObject<ActorMgr>.Get().FindActor(id);
        if (null == actor)
            return;
        if(actor.isActivated.value == 0)
        {
            Net.Get().ProcessErrorResponse(EResponseCode.NPCNotActivation);
            return;
        }
        if(actor.interactiveLeftCount.value <= 0)
        {
            Net.Get().ProcessErrorResponse(EResponseCode.NPCInteractiveCountLimited);
            return;
        }

        UIWindow win = null;
        // The NPC type picks the window; any type other than Shop or Statue sends nothing.
        if (ENPCType.Shop == actor.npcConfigAttr.GetNPCType())
        {
            win = await SingletonObject<UI>.Get().GetWindowAsync(EWindow.UIBattleNPCShopWindow);
            // The request is sent only when the window was hidden and has just been shown, so a
            // call made while the window is already open sends no second request.
            if (win != null && !win.IsVisible())
            {
                win.Show();

                CF_PVP_PullNPCSellItemList_Msg msg = new CF_PVP_PullNPCSellItemList_Msg();
                msg.data = id;
                Net.Get().Send(msg);
            }
        }
        else if (ENPCType.Statue == actor.npcConfigAttr.GetNPCType())
        {
            win = await SingletonObject<UI>.Get().GetWindowAsync(EWindow.UIBattleNPCStatueWindow);
            if (win != null && !win.IsVisible())
            {
                win.Show();

                CF_PVP_PullNPCSellItemList_Msg msg = new CF_PVP_PullNPCSellItemList_Msg();
                msg.data = id;
                Net.Get().Send(msg);
            }
        }
    }

    // 通知售卖列表更新
    public static bool OnFC_PVP_NoticeNPCSellItemList_Msg(FC_PVP_NoticeNPCSellItemList_Msg msg)
    {
        UIWindow win = null;
        // An npc_type of 0 targets the statue window and 1 the shop window. Any other value leaves
        // win null and drops the update, as does a window that is not visible.
        if (msg.data.npc_type == 0)
            win = SingletonObject<UI>.Get().FindWindow(EWindow.UIBattleNPCStatueWindow);
        else if (msg.data.npc_type == 1)
            win = SingletonObject<UI>.Get().FindWindow(EWindow.UIBattleNPCShopWindow);

        if (win != null && win.IsVisible())
            win.CallFunc("OnItemListChanged", msg.data);

        return true;
    }

    // 玩家触碰传送点
    public static void SendCF_PVP_ActorTouchJumpPoint_Cmd(int id)
    {
        // Unlike the NPC requests, this touch is sent with no local checks.
        CF_PVP_ActorTouchJumpPoint_Cmd msg = new CF_PVP_ActorTouchJumpPoint_Cmd();
        msg.data = id;
        Net.Get().Send(msg);
    }
}
