/*
 * Sends the requests to enter and leave matchmaking and handles the server's replies. The enter
 * request reuses the payload cached in DataCenterEnterMapToken, and both requests carry the login
 * user id and auth token from GateHelper. On success, the client clears the fight chat, marks the
 * battle data as matching and opens the waiting window. The exit message clears the cached
 * payload, turns off reconnect, hides the waiting and connecting windows, and then passes the
 * server's code to the shared error handler.
 */
using System.Xml.Serialization;
using UnityEngine;

using NetIOLayer;
using Google.Protobuf;
using UnityEngine.UI;

public class NetBattleMatch
{
	public static void SendCG_PlayerExitMatch_Cmd()
	{
		CG_PlayerExitMatch_Cmd msg = new CG_PlayerExitMatch_Cmd();
		GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
		Net.Get().Send(msg);
		MyLogger.LogNotice("SendExitMatchCmd");
	}

    public static void SendCG_PlayerEnterMatch_Cmd()
    {
        CG_PlayerEnterMatch_Cmd msg = new CG_PlayerEnterMatch_Cmd();
        msg.data = SingletonObject<DataCenterEnterMapToken>.Get().GetPlayerEnterMatchCmd();
        GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
        Net.Get().Send(msg);
    }

    public static bool OnGC_PlayerEnterMatch_Success(GC_PlayerEnterMatch_Success msg)
    {
        MyLogger.LogNotice("EnterMatchSuccess");

        SingletonObject<DataCenterChatMsg>.Get().ClearFightChatHistory();
        SingletonObject<DataCenterBattle>.Get().SetIsMatching(true);
        UIInterface.ShowWindow(EWindow.UIMultiPlayerWaitingWindow);
        return true;
    }

    public static bool OnGC_PlayerExitMatch_Msg(GC_PlayerExitMatch_Msg msg)
	{
		MyLogger.LogNotice("ExitMatchMsg: " + msg.data.ToString());

		SingletonObject<DataCenterEnterMapToken>.Get().ClearPlayerEnterMatchCmd();
		SingletonObject<NetObject>.Get().DisableReConnect();
		UIInterface.HideWindow(EWindow.UIMultiPlayerWaitingWindow);
		UIInterface.HideWindow(EWindow.UINetConnectingWindow);
		Net.Get().ProcessErrorResponse(msg.data);
		return true;
	}
}
