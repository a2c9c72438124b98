/*
 * Sends the social commands (player lookup, friend applications, friend list, deletion,
 * recommendations and reports) and passes the server's replies to the DataCenterSocial singleton.
 * Each Send method builds one command, fills its payload, attaches the user id and auth token from
 * GateHelper and hands the command to Net. Pull commands pair with the matching Notice handlers,
 * which are invoked later when the reply arrives. Each handler returns false.
 */
using NetIOLayer;
using UnityEngine;

public class NetHallFriend
{
    static public void SendCG_QueryPlayerInfo_Cmd(string data)
    {
        CG_QueryPlayerInfo_Cmd msgCG = new CG_QueryPlayerInfo_Cmd();
        // The lookup key is sent as the string it is given, with no check for empty or null input.
        msgCG.data = data;
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }
    static public bool OnGC_NoticePlayerInfoCard_Msg(GC_NoticePlayerInfoCard_Msg msg)
    {
        // A reply whose user_id is 0 means the lookup found nobody. It is reported as
        // TargetPlayerNotExists, and the stored query result is left unchanged.
        if (0 == msg.data.user_id)
        {
            Net.Get().ProcessErrorResponse(EResponseCode.TargetPlayerNotExists);
        }
        else
        {
            SingletonObject<DataCenterSocial>.Get().SetPlayerQueryResult(msg.data);
        }
        return false;
    }
    //==========================================
    static public void SendCG_RaiseFriendApplyRecord_Cmd(int targetID)
    {
        CG_RaiseFriendApplyRecord_Cmd msgCG = new CG_RaiseFriendApplyRecord_Cmd();
        // The target player's id is the whole payload.
        msgCG.data = targetID;
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }
    static public void SendCG_PullFriendApplyList_Cmd()
    {
        CG_PullFriendApplyList_Cmd msgCG = new CG_PullFriendApplyList_Cmd();
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }

    static public bool OnGC_NoticeFriendApplyList_Msg(GC_NoticeFriendApplyList_Msg msg)
    {
        SingletonObject<DataCenterSocial>.Get().SetFriendApplyList(msg.data);
        return false;
    }
    static public void SendCG_CloseFriendApply_Cmd(CloseFriendApplyCmd closeCMD)
    {
        CG_CloseFriendApply_Cmd msgCG = new CG_CloseFriendApply_Cmd();
        // The close command object is sent as given; its contents are built by the caller.
        msgCG.data = closeCMD;
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }
    static public void SendCG_PullFriendList_Cmd()
    {
        CG_PullFriendList_Cmd msgCG = new CG_PullFriendList_Cmd();
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }
    static public bool OnGC_NoticeFriendInfoPage_Msg(GC_NoticeFriendInfoPage_Msg msg)
    {
        SingletonObject<DataCenterSocial>.Get().SetFriendInfoPage(msg.data);
        return false;
    }
    //===========================================
    static public void SendCG_DeleteFriendRecord_Cmd(int targetID)
    {
        CG_DeleteFriendRecord_Cmd msgCG = new CG_DeleteFriendRecord_Cmd();
        // Only the target id is sent; no local friend data is changed here.
        msgCG.data = targetID;
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }
    //===========================================
    static public void SendCG_PullRecommendFriendList_Cmd()
    {
        CG_PullRecommendFriendList_Cmd msgCG = new CG_PullRecommendFriendList_Cmd();
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }
    static public bool OnGC_NoticeRecommendFriendList_Msg(GC_NoticeRecommendFriendList_Msg msg)
    {
        SingletonObject<DataCenterSocial>.Get().SetRecommendFriendList(msg.data);
        return false;
    }

    static public void SendCG_ReportIllegalPlayer_Cmd(ReportIllegalPlayerCmd reportCmd)
    {
        CG_ReportIllegalPlayer_Cmd msgCG = new CG_ReportIllegalPlayer_Cmd();
        msgCG.data = reportCmd;
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }
};
