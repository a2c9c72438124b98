/*
 * Sends copy-map commands to the fight server through Net and to the gate through GateHelper, and
 * handles the server notices that answer them. Entry runs in two steps: the gate notice stores an
 * enter token, turns off reconnecting and either shows a waiting queue for a team or connects
 * straight to the fight server. The fight server's enter message then loads level and scene config
 * and starts the scene load. Both exit paths clear any stored token at the gate before dropping it
 * locally. The handlers share state only through the DataCenterEnterMapToken, DataCenterLevel and
 * DataCenterBattle singletons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using NetIOLayer;

public class NetBattleCopymap
{
    public static void SendCF_PVP_PullCopyMapDebugInfo_Cmd()
    {
        NetIOLayer.CF_PVP_PullCopyMapDebugInfo_Cmd msg = new NetIOLayer.CF_PVP_PullCopyMapDebugInfo_Cmd();
        Net.Get().Send(msg);
    }

    public static bool OnFC_PVP_NoticeCopyMapDebugInfo_Msg(NetIOLayer.FC_PVP_NoticeCopyMapDebugInfo_Msg msg)
    {
        UIInterface.ShowMsg(msg.data, 5f);
        return true;
    }

    public static void SendCG_ClearEnterCopyMapToken_Cmd()
    {
        NetIOLayer.CG_ClearEnterCopyMapToken_Cmd msg = new NetIOLayer.CG_ClearEnterCopyMapToken_Cmd();
        // The gate request is sent with the login user id and auth token, filled in through the
        // out parameters.
        GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
        GateHelper.SendGateRequest(msg);
    }

    public static void SendCF_PVP_ExitCopyMap_Cmd()
    {
        // The token is cleared only when one is stored, so an exit without a token sends just the
        // exit command; the gate is told before the local copy is dropped.
        if (SingletonObject<DataCenterEnterMapToken>.Get().GetEnterCopyMapToken() != null)
        {
            SendCG_ClearEnterCopyMapToken_Cmd();
            SingletonObject<DataCenterEnterMapToken>.Get().ClearEnterCopyMapToken();
        }

        NetIOLayer.CF_PVP_ExitCopyMap_Cmd msg = new NetIOLayer.CF_PVP_ExitCopyMap_Cmd();
        Net.Get().Send(msg);
    }

    public static void SendCF_PVP_SaveAndExit_Msg()
    {
        NetIOLayer.CF_PVP_SaveAndExit_Msg msg = new NetIOLayer.CF_PVP_SaveAndExit_Msg();
        Net.Get().Send(msg);
    }

    public static bool OnGC_NoticeEnterCopyMapToken_Msg(NetIOLayer.GC_NoticeEnterCopyMapToken_Msg msg)
    {
        // These steps run before the async part below, so the token is stored and reconnecting is
        // off even while the queue window is still opening.
        UIInterface.HideWindow(EWindow.UIMultiPlayerWaitingWindow);
        SingletonObject<DataCenterEnterMapToken>.Get().SetEnterCopyMapToken(msg.data);
        SingletonObject<NetObject>.Get().DisableReConnect();

        // Because the method is async void, this handler returns at once and the window setup
        // finishes later.
        NetBattleCopymap.CoOnGC_NoticeEnterCopyMapToken_Msg(msg);
        return true;
    }

    private static async void CoOnGC_NoticeEnterCopyMapToken_Msg(NetIOLayer.GC_NoticeEnterCopyMapToken_Msg msg)
    {
        // A team of two or more members sees the queue window, while a single member (or an empty
        // list) connects immediately.
        if (msg.data.team_member_list.Count > 1)
        {
            UIMultiPlayerWaitingQueueWindow wnd = await SingletonObject<UI>.Get().ShowWindowAsync<UIMultiPlayerWaitingQueueWindow>();
            if (wnd != null)
            {
                wnd.Clear();
                foreach (var member in msg.data.team_member_list)
                {
                    wnd.AddPlayer(member.user_id, member.nick_name, member.avatar_id);
                }
                wnd.SetMapLevel(msg.data.map_level_id);
                wnd.Countdown();
            }
            else
            {
                // If the queue window cannot be opened, connecting directly keeps entry from
                // stalling.
                SingletonObject<NetObject>.Get().ConnectToFight();
            }
        }
        else
        {
            SingletonObject<NetObject>.Get().ConnectToFight();
        }
    }

    public static bool OnFC_PVP_EnterCopyMap_Msg(NetIOLayer.FC_PVP_EnterCopyMap_Msg msg)
    {
        // Either Find may return null; the waiting monster list is still cleared, but nothing is
        // loaded unless both configs are found.
        SingletonObject<DataCenterLevel>.Get().mapLevelInfo = SingletonObject<Config>.Get().level.Find(msg.data.map_level_id);
        SingletonObject<DataCenterLevel>.Get().mapLevelSceneInfo = SingletonObject<Config>.Get().level_scene.Find(msg.data.map_scene_id);
        NetBattleActor.sWaitingMonsterCreateList.Clear();
        if (null != SingletonObject<DataCenterLevel>.Get().mapLevelSceneInfo && null != SingletonObject<DataCenterLevel>.Get().mapLevelInfo)
        {
            // For example, a level whose level_part holds 3 values and a scene whose level_part is
            // 1 give a total of 3 and a current index of 1; the first load itself passes index 0
            // and the plain level name.
            SingletonObject<DataCenterBattle>.Get().sceneProgressTotal = SingletonObject<DataCenterLevel>.Get().mapLevelInfo.level_part.values.Count;
            SingletonObject<DataCenterBattle>.Get().sceneProgressCurIndex = SingletonObject<DataCenterLevel>.Get().mapLevelSceneInfo.level_part;
            ResLoader.LoadSceneWithLoading(SingletonObject<DataCenterLevel>.Get().mapLevelSceneInfo.maplist, 0, SingletonObject<DataCenterLevel>.Get().mapLevelInfo.level_name, LevelStartor.EDomain.Battle);
        }
        return false;
    }

    public static bool OnFC_PVP_ExitCopyMap_Msg(NetIOLayer.FC_PVP_ExitCopyMap_Msg msg)
    {
        MyLogger.LogNotice("Recv FC_PVP_ExitCopyMap_Msg Code: " + msg.data.ToString());
        // Same token cleanup as in SendCF_PVP_ExitCopyMap_Cmd.
        if (SingletonObject<DataCenterEnterMapToken>.Get().GetEnterCopyMapToken() != null)
        {
            SendCG_ClearEnterCopyMapToken_Cmd();
            SingletonObject<DataCenterEnterMapToken>.Get().ClearEnterCopyMapToken();
        }

        // 客户端断受限制｜主动断，如果不禁用自动重连，会把客户端又拉回数据中心。
        SingletonObject<NetObject>.Get().StopConnection();
        SingletonObject<NetObject>.Get().DisableReConnect();

        // Only the Login and Battle domains lead somewhere next; in any other domain the handler
        // just stops the connection.
        if (SingletonObject<LevelStartor>.Get().domain == LevelStartor.EDomain.Login)
        {
            GateHelper.LoginRoutine();
        }
        if (SingletonObject<LevelStartor>.Get().domain == LevelStartor.EDomain.Battle)
        {
            ResLoader.LoadReturn();
        }
        return false;
    }

    public static bool OnFC_PVP_SwitchMapScene_Msg(NetIOLayer.FC_PVP_SwitchMapScene_Msg msg)
    {
        ConfigLevelScene newMapLevelSceneInfo = SingletonObject<Config>.Get().level_scene.Find(msg.data.scene_id);
        // An unknown scene id is ignored, leaving the current scene and progress unchanged.
        if (newMapLevelSceneInfo != null)
        {
            SingletonObject<DataCenterBattle>.Get().sceneProgressCurIndex = newMapLevelSceneInfo.level_part;
            SingletonObject<DataCenterLevel>.Get().mapLevelSceneInfo = newMapLevelSceneInfo;
            // The loading title shows progress, so index 2 of 3 gives "LevelName(2/3)".
            ResLoader.LoadSceneWithLoading(newMapLevelSceneInfo.maplist, SingletonObject<DataCenterBattle>.Get().sceneProgressCurIndex, string.Format("{0}({1}/{2})", SingletonObject<DataCenterLevel>.Get().mapLevelInfo.level_name, SingletonObject<DataCenterBattle>.Get().sceneProgressCurIndex, SingletonObject<DataCenterBattle>.Get().sceneProgressTotal), LevelStartor.EDomain.NULL);
        }
        return false;
    }

    public static bool OnFC_PVP_CopyIsReady_Msg(NetIOLayer.FC_PVP_CopyIsReady_Msg msg)
    {
        return true;
    }

    public static bool OnFC_PVP_SlowDownPlay_Msg(NetIOLayer.FC_PVP_SlowDownPlay_Msg msg)
    {
        // The message data is passed unchanged to LevelStartor.
        SingletonObject<LevelStartor>.Get().StartSlowTime(msg.data);
        return true;
    }
}
