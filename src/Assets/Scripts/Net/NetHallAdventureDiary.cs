/*
 * Requests and receives mission and achievement data for the adventure diary. Pull and pick
 * requests carry the login user id and auth token from GateHelper, with the mission or achievement
 * id as data. The server's list, point and progress broadcasts are stored in
 * DataCenterAdventureDiary, and point totals are also copied into DataCenterPlayerInfo. Each
 * completion message opens the completion window if it is hidden and adds one achievement entry to
 * it.
 */
using System.Xml.Serialization;
using UnityEngine;

using NetIOLayer;
using Google.Protobuf;

public class NetHallAdventureDiary
{
    // 请求任务列表
    public static void SendCG_PullMissionList_Cmd()
    {
        CG_PullMissionList_Cmd msg = new CG_PullMissionList_Cmd();
        GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
        Net.Get().Send(msg);
    }

    // 服务器通知任务列表
    public static bool OnGC_NoticeMissionList_Msg(GC_NoticeMissionList_Msg msg)
    {
        SingletonObject<DataCenterAdventureDiary>.Get().SetMissionList(msg.data);

        return true;
    }

    // 请求领取任务道具奖励
    public static void SendCG_PickMissionItemReward_Cmd(int id)
    {
        // The data center is told about the item reward pick before the request is sent. The point
        // reward pick and the achievement picks only send.
        SingletonObject<DataCenterAdventureDiary>.Get().OnPickMissionReward(id);

        CG_PickMissionItemReward_Cmd msg = new CG_PickMissionItemReward_Cmd();
        GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
        msg.data = id;
        Net.Get().Send(msg);
    }

    // 请求领取任务点数奖励
    public static void SendCG_PickMissionPointReward_Cmd(int id)
    {
        CG_PickMissionPointReward_Cmd msg = new CG_PickMissionPointReward_Cmd();
        GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
        msg.data = id;
        Net.Get().Send(msg);
    }

    // 任务点数主动发送
    public static bool OnGC_NoticePlayerMissionPoint_Msg(GC_NoticePlayerMissionPoint_Msg msg)
    {
        // The same point data goes to the diary data center and to the player info data center.
        SingletonObject<DataCenterAdventureDiary>.Get().SetMissionPointMsg(msg.data);
        SingletonObject<DataCenterPlayerInfo>.Get().SetMissionPointMsg(msg.data);
        return true;
    }

    // 成就完成通知
    public static async void OnGC_NoticeDoneAchievementItem_Msg(GC_NoticeDoneAchievementItem_Msg msg)
    {
        // The record is built before the await. As an async void method, this returns to its
        // caller at that point.
        DataAchievement info = new DataAchievement(msg.data);

        UIWindow win = await SingletonObject<UI>.Get().GetWindowAsync(EWindow.UIMainAchievementCompleteWindow);
        // If the window cannot be obtained, this achievement is dropped.
        if (win)
        {
            if (false == win.IsVisible())
                win.Show();

            // Each message adds one entry, whether the window was just shown or already open, so
            // several completions build up in it.
            win.CallFunc("AddAchievement", info);
        }
    }

    // 请求成就列表
    public static void SendCG_PullAchievementList_Cmd(int id)
    {
        CG_PullAchievementList_Cmd msg = new CG_PullAchievementList_Cmd();
        GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
        // The id is sent as the request's only data besides the auth fields.
        msg.data = id;

        Net.Get().Send(msg);
    }

    // 刷新玩家成就列表
    public static bool OnGC_NoticeAchievementList_Msg(GC_NoticeAchievementList_Msg msg)
    {
        SingletonObject<DataCenterAdventureDiary>.Get().SetAchievementList(msg.data);

        return true;
    }

    // 请求领取成就道具奖励
    public static void SendCG_PickAchievementItemReward_Cmd(int id)
    {
        CG_PickAchievementItemReward_Cmd msg = new CG_PickAchievementItemReward_Cmd();
        GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
        msg.data = id;
        Net.Get().Send(msg);
    }

    // 请求领取成就点数奖励
    public static void SendCG_PickAchievementPointReward_Cmd(int id)
    {
        CG_PickAchievementPointReward_Cmd msg = new CG_PickAchievementPointReward_Cmd();
        GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
        msg.data = id;
        Net.Get().Send(msg);
    }

    // 成就点数主动发送
    public static bool OnGC_NoticePlayerAchievementPoint_Msg(GC_NoticePlayerAchievementPoint_Msg msg)
    {
        // As with mission points, the same data is stored in both data centers.
        SingletonObject<DataCenterAdventureDiary>.Get().SetAchievementPointMsg(msg.data);

        SingletonObject<DataCenterPlayerInfo>.Get().SetAchievementPointMsg(msg.data);
        return true;
    }

    // 请求玩家成就进度
    public static void SendCG_PullAchievementProgress_Cmd()
    {
        CG_PullAchievementProgress_Cmd msg = new CG_PullAchievementProgress_Cmd();
        GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
        Net.Get().Send(msg);
    }

    // 广播玩家成就进度
    public static bool OnGC_NoticeAchievementProgress_Msg(GC_NoticeAchievementProgress_Msg msg)
    {
        // Only data_array is kept from the broadcast.
        SingletonObject<DataCenterAdventureDiary>.Get().SetAchievementProgressList(msg.data.data_array);
        return true;
    }
}
