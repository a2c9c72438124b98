/*
 * Handles the session lifecycle on the hall connection: the one-off device enter message, the
 * login response, server time updates, and the ways a session ends (addiction prevention kick,
 * login from another place, server kick). The login response stores auth data in GateHelper, which
 * the other hall Send methods read back. The kick handler uses EnableStayOnCurUI to decide whether
 * to return to the login scene.
 */
using NetIOLayer;
using UnityEngine;

public class NetHallLogin
{
    static public void SendCG_DeviceEnter_Msg()
    {
        // The flag on Net stays set after the first send, so repeat calls send nothing until
        // something else resets the flag.
        if (Net.Get().sendDeviceEnterMsg)
        {
            return;
        }
        Net.Get().sendDeviceEnterMsg = true;
        CG_DeviceEnter_Msg msgCG = new CG_DeviceEnter_Msg();
        msgCG.data.agent_id = Util.GetAgentId();
        msgCG.data.client_version = Util.GetVersion();
        msgCG.data.device_id = Util.DeviceUID();
        msgCG.data.device_model = SystemInfo.deviceModel;
        msgCG.data.platform_type = Util.GetDevicePlatformType();
        Net.Get().Send(msgCG);
    }

    static public bool OnGC_Login_Response(GC_Login_Response msg)
    {
        MyLogger.LogNotice("LoginResponse,{0},UserId,{1}", msg.data.response_code.ToString(), msg.data.user_id);
        // Server time, the proxy list, auth data and the player fields are stored before the
        // response code is checked, so they are taken even from a failed reply.
        GateHelper.SyncServerUTCTime(msg.data.server_utc_time);
        SingletonObject<DataCenterServer>.Get().RefreshProxyList(msg.data.proxy_list);
        GateHelper.SetLoginAuthData(msg.data.user_id, msg.data.auth_token);
        SingletonObject<DataCenterEnterMapToken>.Get().ClearEnterCopyMapToken();
        SingletonObject<DataCenterPlayerInfo>.Get().uid.value = msg.data.user_id;
        SingletonObject<DataCenterPlayerInfo>.Get().bitset.value = msg.data.guide_bitset;
        SingletonObject<DataCenterPlayerInfo>.Get().bindPhoneNumber.value = msg.data.bind_phone_number;
        SingletonObject<DataCenterPlayerInfo>.Get().idCardNumber.value = msg.data.id_card_number;
        SingletonObject<DataCenterPlayerInfo>.Get().realName.value = msg.data.real_name;
        SingletonObject<DataCenterPlayerInfo>.Get().defaultNickname.value = msg.data.nick_name;
        // WorldServerIsBusy and ReConnectFight get no further action here. Only Success loads the
        // main scene, and any other code goes to error handling together with the lock time.
        if (EResponseCode.WorldServerIsBusy == msg.data.response_code)
        {

        }
        else if (EResponseCode.Success == msg.data.response_code)
        {
            ResLoader.LoadMain();
            BokeAdAgent bokeAdAgent = SingletonObject<ChannelBase>.Get().GetBokeAdAgent();
            // The account login is reported only when the channel supplies an ad agent.
            if(bokeAdAgent != null)
            {
                bokeAdAgent.ReportAccountLogin(msg.data.user_id);
            }
        }
        else if (EResponseCode.ReConnectFight == msg.data.response_code)
        {
        }
        else
        {
            Net.Get().ProcessErrorResponse(msg.data.response_code, msg.data.lock_left_seconds);
        }
        return false;
    }

    static public bool OnGC_AddictionPreventionKickPlayer_Msg(GC_AddictionPreventionKickPlayer_Msg msg)
    {
        SingletonObject<DataCenterEnterMapToken>.Get().ClearPlayerEnterMatchCmd();
        UIInterface.HideWindow(EWindow.UIMultiPlayerWaitingWindow);
        Net.Get().SendCF_PVP_ExitCopyMap_Cmd();
        // The stored auth data is reset to user 0 and a null token after the exit command has been
        // issued.
        GateHelper.SetLoginAuthData(0, null);
        Net.Get().ProcessErrorResponse(msg.data);
        return true;
    }
    

    static public bool OnFC_PVP_ReplaceLogin_Msg(FC_PVP_ReplaceLogin_Msg msg)
    {
        // Reconnect is turned off before the fight connector is closed. The error is then shown
        // and the login scene is loaded.
        SingletonObject<NetObject>.Get().DisableReConnect();
        Net.Get().CloseFightLongConnector();
        Net.Get().ProcessErrorResponse(EResponseCode.LoginAnotherPlace);
        ResLoader.LoadLogin();
        return true;
    }
    /// <summary>
    /// Returns true only for FightServerIsBusy and UnSupportMapId. For these two codes the kick
    /// handler skips the return to login.
    /// </summary>
    static public bool EnableStayOnCurUI(EResponseCode nCode)
    {
        if (EResponseCode.FightServerIsBusy == nCode)//防止卡在战斗选关界面
        {
            return true;
        }
        else if (EResponseCode.UnSupportMapId == nCode)//防止卡在战斗选关界面
        {
            return true;
        }
        return false;
    }

    static public bool OnGC_NoticeServerUTCTime_Msg(GC_NoticeServerUTCTime_Msg msg)
    {
        GateHelper.SyncServerUTCTime(msg.data);
        return true;
    }

    static public bool OnGC_KickPlayerSession_Cmd(GC_KickPlayerSession_Cmd msg)
    {
        // The end of a short session needs no action. The end of a long session only closes the
        // gate long connector, with no error shown.
        if(EResponseCode.ShortSessionEndOfRecvData == msg.data)
        {

        }
        else if(EResponseCode.LongSessionEndOfRecvData == msg.data)
        {
            Net.Get().CloseGateLongConnector("LongSessionEndOfRecvData");
        }
        else
        {
            Net.Get().ProcessErrorResponse(msg.data);
            MyLogger.LogNotice("KickPlayer: " + msg.data.ToString());
            SingletonObject<DataCenterEnterMapToken>.Get().ClearPlayerEnterMatchCmd();
            UIInterface.HideWindow(EWindow.UIMultiPlayerWaitingWindow);
            // The player is sent back to login, and the world long connector disabled, only
            // outside the Login domain and for codes EnableStayOnCurUI does not exempt. For
            // example, FightServerIsBusy in the hall shows the error but keeps the current screen.
            if (LevelStartor.EDomain.Login != SingletonObject<LevelStartor>.Get().domain && false == EnableStayOnCurUI(msg.data))
            {
                ResLoader.LoadLogin();
                Net.Get().DisableWorldLongConnector();
            }
        }
        return false;
    }
    static public bool OnGC_ADTransform_Msg(GC_ADTransform_Msg msg)
    {
        // The channel singleton is checked for null before the ad callback is sent.
        if(null != SingletonObject<ChannelBase>.Get())
        {
            SingletonObject<ChannelBase>.Get().SendAdCallback();
        }
        return false;
    }
};
