/*
 * Acts as the client's network hub on top of NetBeanBase, reached through a lazily created shared
 * instance. Outgoing messages only go into a local queue through Send. Each LateUpdate drains that
 * queue and routes every message by category: to a one-off gate request, the gate long connector,
 * the world long connector, or the fight server socket. Incoming messages reach the overridden
 * On... handlers, most of which pass them to static per-feature helpers and return the helper's
 * result. The class also opens and closes the two long connectors around login, main UI data, team
 * auth and copy-map entry, and turns error response codes into UI messages or addiction-prevention
 * windows.
 */
using DG.Tweening;
using NetIOLayer;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

/// <summary>
/// The protected On... methods override NetBeanBase handlers, and mServerSocket, DispatchMsg and
/// SendMsgToFightServer come from that base. Several handlers return a fixed true or false no
/// matter what their helper does.
/// </summary>
public class Net : NetBeanBase
{
	/// <summary>
	/// Shared instance, created on the first Get call; nothing in this class resets it.
	/// </summary>
	private static Net inst;

	/// <summary>
	/// Pending outgoing messages in FIFO order, filled by Send and drained in LateUpdate. A message
	/// whose target connector is null at drain time is logged and dropped, not kept for later.
	/// </summary>
	private Queue<Message> mLocalMessageBuffer = new Queue<Message>();

	/// <summary>
	/// World server address built from the login response. It is null when that response carries
	/// world_port 0, and then OnGC_NoticeMainUIDataEnd_Msg opens no world connector.
	/// </summary>
	private DataServer mWorldServerConfig = null;

	/// <summary>
	/// A null value means the world connection is closed. LateUpdate, chat routing and chat-list
	/// pulls all check it before using it.
	/// </summary>
	private ServerLongConnector mWorldLongConnector = null;

	/// <summary>
	/// A null value means the gate connection is closed. It also decides whether team chat goes to
	/// the gate or to the fight server.
	/// </summary>
	private ServerLongConnector mGateLongConnector = null;

	public bool sendDeviceEnterMsg = false;

	/// <summary>
	/// Time.unscaledTime of the last online report. It is reset in OnGC_Login_Response, so the
	/// first report comes one full interval after login.
	/// </summary>
	private float mLastReportOnlineTime = 0f;

	/// <summary>
	/// Creates the instance on first use and returns the same object afterwards.
	/// </summary>
	public static Net Get()
	{
		if (inst == null)
		{
			inst = new Net();
		}
		return inst;
	}

	/// <summary>
	/// Splits a second count into days, hours, minutes and seconds, and drops leading units that
	/// are zero. For example, 90061 gives 1 day, leaving 3661, which gives 1 hour, leaving 61,
	/// which gives 1 minute 1 second: "1天1小时1分1秒". Negative input produces negative parts, because
	/// integer division truncates toward zero.
	/// </summary>
	private string FormatTimeSpan(int nTotalSeconds)
	{
		int days = nTotalSeconds / 86400;
		// These are the seconds left after whole days; for example, 90061 - 86400 = 3661.
		int secondsOfDay = nTotalSeconds - days * 3600 * 24;
		int hours = secondsOfDay / 3600;
		int secondsOfHour = secondsOfDay - hours * 3600;
		int minutes = secondsOfHour / 60;
		// The modulo keeps 0–59 for non-negative input; for example, 61 % 60 = 1.
		int seconds = secondsOfHour % 60;
		// The format is picked by the largest non-zero unit only. Zero units below it still print,
		// so 86405 gives "1天0小时0分5秒".
		if (days != 0)
		{
			return string.Format("{0}天{1}小时{2}分{3}秒", days, hours, minutes, seconds);
		}
		// With no days, the format starts at hours; for example, 3725 gives "1小时2分5秒".
		if (hours != 0)
		{
			return string.Format("{0}小时{1}分{2}秒", hours, minutes, seconds);
		}
		if (minutes != 0)
		{
			return string.Format("{0}分{1}秒", minutes, seconds);
		}
		// Below one minute only seconds are shown, including "0秒" for an input of 0.
		return string.Format("{0}秒", seconds);
	}

	/// <summary>
	/// Handles a failed long connection by name. "WorldServer" rebuilds the world connector at once
	/// with the stored address. Any other name, including "GateServer", drops the gate connector
	/// and shows an error.
	/// </summary>
	public void OnLongConnectorFailed(string mServerName)
	{
		if (mServerName.CompareTo("WorldServer") == 0)
		{
			this.mWorldLongConnector = null;
			this.mWorldLongConnector = new ServerLongConnector();
			// The arguments match the open in OnGC_NoticeMainUIDataEnd_Msg, so the retry uses the
			// same address, name and ChatSystem auth type as the first attempt.
			this.mWorldLongConnector.OpenLongConnector(this.mWorldServerConfig, 1, 10, mServerName, EVerifyAuthType.ChatSystem);
		}
		else
		{
			this.mGateLongConnector = null;
			UIInterface.ShowMsgError("服务打开失败");
		}
	}

	/// <summary>
	/// Keeps at most one gate connector: any open one is closed with a reason first. The new one
	/// uses the current gate server from DataCenterServer and the given auth type. On success, the
	/// type field of the auth reply selects the follow-up command in
	/// OnGateLongConnectorVerifyAuthRst.
	/// </summary>
	public void OpenGateLongConnector(EVerifyAuthType verifyAuthType)
	{
		if (this.mGateLongConnector != null)
		{
			this.mGateLongConnector.CloseLongConnector("ClosePreGateLongConnector");
			this.mGateLongConnector = null;
		}
		this.mGateLongConnector = new ServerLongConnector();
		this.mGateLongConnector.OpenLongConnector(SingletonObject<DataCenterServer>.Get().curGateServer, 0, 10, "GateServer", verifyAuthType);
	}

	/// <summary>
	/// Routes the auth reply by its type: the four match and team types go to the gate handler, and
	/// ChatSystem goes to the world handler. Any other type is ignored, and the method returns true
	/// in every case.
	/// </summary>
	protected override bool OnSC_VerifyAuth_Rst(SC_VerifyAuth_Rst msg)
	{
		switch (msg.data.type)
		{
		case EVerifyAuthType.EnterMatch:
		case EVerifyAuthType.CreateTeam:
		case EVerifyAuthType.JoinTeam:
		case EVerifyAuthType.PullTeam:
			this.OnGateLongConnectorVerifyAuthRst(msg.data);
			break;
		case EVerifyAuthType.ChatSystem:
			this.OnWorldLongConnectorVerifyAuthRst(msg.data);
			break;
		}
		return true;
	}

	/// <summary>
	/// Shows the error and closes the world connector when auth fails. On success nothing more
	/// happens here.
	/// </summary>
	protected void OnWorldLongConnectorVerifyAuthRst(VerifyAuthRst rst)
	{
		if (rst.response_code != EResponseCode.Success)
		{
			this.ProcessErrorResponse(rst.response_code);
			if (this.mWorldLongConnector != null)
			{
				this.mWorldLongConnector.CloseLongConnector("AuthFailed");
				this.mWorldLongConnector = null;
			}
		}
	}

	/// <summary>
	/// When gate auth fails, shows the error and closes the gate connector. On success, the
	/// follow-up command for the auth type is sent only if DataCenterEnterMapToken holds the
	/// matching pending command. Otherwise the connector is closed with a reason naming the missing
	/// command and nothing is sent.
	/// </summary>
	protected void OnGateLongConnectorVerifyAuthRst(VerifyAuthRst rst)
	{
		if (rst.response_code != EResponseCode.Success)
		{
			this.ProcessErrorResponse(rst.response_code);
			if (this.mGateLongConnector != null)
			{
				this.mGateLongConnector.CloseLongConnector("AuthFailed");
				this.mGateLongConnector = null;
			}
		}
		else if (EVerifyAuthType.EnterMatch == rst.type)
		{
			// When no enter-match command is pending but the connector is already null, this
			// branch does not return, so SendCG_PlayerEnterMatch_Cmd is still called.
			if (SingletonObject<DataCenterEnterMapToken>.Get().GetPlayerEnterMatchCmd() == null && this.mGateLongConnector != null)
			{
				this.mGateLongConnector.CloseLongConnector("NoPlayerEnterMatchCmd");
				this.mGateLongConnector = null;
				return;
			}
			this.SendCG_PlayerEnterMatch_Cmd();
		}
		else if (EVerifyAuthType.CreateTeam == rst.type)
		{
			if (SingletonObject<DataCenterEnterMapToken>.Get().GetCreateTeamCmd() == null)
			{
				this.mGateLongConnector.CloseLongConnector("NoCreateTeamCmd");
				this.mGateLongConnector = null;
				return;
			}
			this.SendCG_CreateTeam_Cmd();
		}
		else if (EVerifyAuthType.JoinTeam == rst.type)
		{
			if (SingletonObject<DataCenterEnterMapToken>.Get().GetJoinTeamCmd() == null)
			{
				this.mGateLongConnector.CloseLongConnector("NoJoinTeamCmd");
				this.mGateLongConnector = null;
				return;
			}
			this.SendCG_JoinTeam_Cmd();
		}
		else if (EVerifyAuthType.PullTeam == rst.type)
		{
			// PullTeam needs no pending command and always sends the team-data pull. This is the
			// path opened by OnGC_NoticeMainUIDataEnd_Msg.
			SendCG_PullTeamData_Cmd();
		}
	}

	/// <summary>
	/// Passes nParam 0, so any time-formatted code shows "0秒" in its message.
	/// </summary>
	public void ProcessErrorResponse(EResponseCode data)
	{
		this.ProcessErrorResponse(data, 0);
	}

	/// <summary>
	/// Success shows nothing. Eight payment and addiction codes open a prevention window with a tip
	/// id. Six timed codes show their text with nParam formatted as a duration. KeepSilence shows
	/// nothing. Every other code, including the three listed with break, shows the plain response
	/// text.
	/// </summary>
	public void ProcessErrorResponse(EResponseCode data, int nParam)
	{
		if (data == EResponseCode.Success)
		{
			return;
		}
		// This text is used as a format string only for the timed codes; the generic path fetches
		// the string again further down.
		string text = ResponseCodeToStr.Invoke(data);
		switch (data)
		{
		case EResponseCode.BanMinorLoginAtNight:
			// Only the night-login ban and the online-time limit pass true for returnLoginUI; all
			// payment limits pass false.
			this.ShowUIAddictionPreventionWindow(1, true);
			return;
		case EResponseCode.MinorOnlineSecondsLimit:
			this.ShowUIAddictionPreventionWindow(2, true);
			return;
		case EResponseCode.BanAge8PayMoney:
			this.ShowUIAddictionPreventionWindow(3, false);
			return;
		case EResponseCode.Age16SinglePayLimit:
			this.ShowUIAddictionPreventionWindow(4, false);
			return;
		// The tip ids are not in case order: the 16-year monthly limit uses 6, and the 18-year
		// single limit uses 5.
		case EResponseCode.Age16MonthPayLimit:
			this.ShowUIAddictionPreventionWindow(6, false);
			return;
		case EResponseCode.Age18SinglePayLimit:
			this.ShowUIAddictionPreventionWindow(5, false);
			return;
		case EResponseCode.Age18MonthPayLimit:
			this.ShowUIAddictionPreventionWindow(7, false);
			return;
		case EResponseCode.PaySystemClosed:
			this.ShowUIAddictionPreventionWindow(8, false);
			return;
		case EResponseCode.MinorKickedForSomeTime:
		case EResponseCode.MinorKickedForComeOn:
		case EResponseCode.ServerInMaintain:
		case EResponseCode.UserNameLoginFailedCountOverflow:
		case EResponseCode.LoginIPLoginFailedCountOverflow:
		case EResponseCode.DeviceIdLoginFailedCountOverflow:
			// nParam is read as seconds. For example, 3725 becomes "1小时2分5秒" and is inserted at
			// the text's {0}.
			UIInterface.ShowMsgError(string.Format(text, this.FormatTimeSpan(nParam)));
			return;
		case EResponseCode.KeepSilence:
			return;
		// These explicit cases break out of the switch and reach the generic message below,
		// exactly like the default case.
		case EResponseCode.CopyIsFinished:
		case EResponseCode.ReliveReachMaxTimes:
		case EResponseCode.ReliveLackOfMoney:
			break;
		default:
			break;
		}
		UIInterface.ShowMsgError(ResponseCodeToStr.Invoke(data));
	}

	/// <summary>
	/// Declared async void, so ProcessErrorResponse returns before the window appears, and errors
	/// raised while awaiting do not reach that caller. If the window fails to open (null), the tip
	/// is skipped.
	/// </summary>
	private async void ShowUIAddictionPreventionWindow(int tipId, bool returnLoginUI)
	{
		UIAddictionPreventionWindow window = await SingletonObject<UI>.Get().ShowWindowAsync<UIAddictionPreventionWindow>();
		if (window != null)
		{
			window.SetWindowsInfo(tipId, returnLoginUI);
		}
	}

	/// <summary>
	/// Identical to DispatchNetMsg: both hand the message straight to the base DispatchMsg and
	/// return its result.
	/// </summary>
	public bool GateDispatchMsg(Message msg)
	{
		return this.DispatchMsg(msg);
	}

	public bool DispatchNetMsg(Message msg)
	{
		return this.DispatchMsg(msg);
	}

	/// <summary>
	/// Only queues the message. Nothing leaves until the next LateUpdate drain, which hands
	/// messages to their connectors in the order they were queued.
	/// </summary>
	public void Send(Message msg)
	{
		this.mLocalMessageBuffer.Enqueue(msg);
	}

	/// <summary>
	/// Discards every unsent message still waiting in the local queue.
	/// </summary>
	protected override void ClearCachedMsgs()
	{
		this.mLocalMessageBuffer.Clear();
	}

	/// <summary>
	/// Does all sending for this class: Send never transmits by itself, so queued messages go out
	/// only when LateUpdate runs. The online report is queued first so it goes out in this same
	/// drain. Messages whose category matches none of the three branches are dequeued and discarded
	/// without a log.
	/// </summary>
	public void LateUpdate()
	{
		this.SendCG_ReportOnline_Msg();
		if (this.mLocalMessageBuffer.Count > 0)
		{
			while (this.mLocalMessageBuffer.Count > 0)
			{
				Message message = this.mLocalMessageBuffer.Dequeue();
				if (MessageCategory.ClientToGate == message.GetMsgCategory())
				{
					// A short-flag gate message goes out as a one-off request through GateHelper,
					// whether or not the gate long connector is open.
					if (message.GetShortFlag())
					{
						GateHelper.SendGateRequest(message);
					}
					else if (this.mGateLongConnector != null)
					{
						this.mGateLongConnector.SendLongMsgToServer(message);
					}
					else
					{
						// Without a gate long connector, the long gate message is logged and lost.
						MyLogger.LogNotice("GateLongConnectorIsNull,Msg," + message.ToString());
					}
				}
				else if (MessageCategory.ClientToWorld == message.GetMsgCategory())
				{
					if (this.mWorldLongConnector != null)
					{
						this.mWorldLongConnector.SendLongMsgToServer(message);
					}
					else
					{
						MyLogger.LogNotice("WorldLongConnectorIsNull,Msg," + message.ToString());
					}
				}
				else if (MessageCategory.ClientToFight == message.GetMsgCategory())
				{
					// Fight-category messages go to the base fight-server send, not to either long
					// connector.
					this.SendMsgToFightServer(message);
				}
			}
		}
		// The connectors are updated after the drain, so messages handed over this frame are
		// already with them when Update runs.
		if (this.mWorldLongConnector != null)
		{
			this.mWorldLongConnector.Update();
		}
		if (this.mGateLongConnector != null)
		{
			this.mGateLongConnector.Update();
		}
	}

	/// <summary>
	/// Queues a CG_ReportOnline_Msg at most once per interval, and only while GateHelper reports a
	/// non-zero user id. For example, with an interval of 60, a last report at 100 and now at
	/// 160.5, 60.5 &gt; 60, so a report is sent and 160.5 is stored. At exactly 160.0 the strict
	/// comparison sends nothing. Unscaled time keeps the interval independent of Time.timeScale.
	/// </summary>
	private void SendCG_ReportOnline_Msg()
	{
		if (GateHelper.GetUserId() == 0)
		{
			return;
		}
		float unscaledTime = Time.unscaledTime;
		float clientReportOnlineInterval = SingletonObject<NetObject>.Get().GetClientReportOnlineInterval();
		if (unscaledTime - this.mLastReportOnlineTime > clientReportOnlineInterval)
		{
			this.mLastReportOnlineTime = unscaledTime;
			CG_ReportOnline_Msg cG_ReportOnline_Msg = new CG_ReportOnline_Msg();
			// Fills the report's user id and auth token from GateHelper's stored login data.
			GateHelper.FetchLoginAuthData(out cG_ReportOnline_Msg.user_id, out cG_ReportOnline_Msg.auth_token);
			this.Send(cG_ReportOnline_Msg);
		}
	}

	public bool IsServerConnected()
	{
		return base.IsRemoteServerConnected();
	}

	/// <summary>
	/// Always the exact opposite of IsServerConnected.
	/// </summary>
	public bool IsServerConnectionFailed()
	{
		return !base.IsRemoteServerConnected();
	}

	/// <summary>
	/// Initialises the base with the given server, then starts the connection. The log line is
	/// written right after the connect call.
	/// </summary>
	public void ConnectTo(DataServer serverInfo)
	{
		this.Init(serverInfo);
		this.AsyncConnect();
		Debug.Log(string.Concat(new object[]
		{
			"ConnectTo: server = ",
			serverInfo.mHostName,
			":",
			serverInfo.mPort,
			" / ",
			serverInfo.mPrivateIP,
			", id = ",
			serverInfo.mServerId
		}));
	}

	/// <summary>
	/// Returns false and does nothing else with the pong.
	/// </summary>
	protected override bool OnSC_HeartBeat_Pong(SC_HeartBeat_Pong msg)
	{
		return false;
	}

	/// <summary>
	/// After a successful connect, NetObject's auto-connect is started.
	/// </summary>
	protected override void ConcreteAsyncConnectSuccess()
	{
		SingletonObject<NetObject>.Get().StartAutoConnect();
	}

	protected override void ConcreteAsyncConnectFailed()
	{
		Debug.Log("ConcreteAsyncConnectFailed");
	}

	/// <summary>
	/// Tells NetObject to delay its auto-connect before the base disconnect runs.
	/// </summary>
	public override void Disconnect()
	{
		SingletonObject<NetObject>.Get().DelayAutoConnect();
		base.Disconnect();
	}

	/// <summary>
	/// Closes the base fight socket and clears it; does nothing when it is already null.
	/// </summary>
	public void CloseFightLongConnector()
	{
		if (this.mServerSocket != null)
		{
			this.mServerSocket.DisConnect();
			this.mServerSocket = null;
		}
	}

	/// <summary>
	/// Closes the gate connector with the given reason. Does nothing when it is already closed, so
	/// repeated calls are harmless.
	/// </summary>
	public void CloseGateLongConnector(string reason)
	{
		if (this.mGateLongConnector != null)
		{
			this.mGateLongConnector.CloseLongConnector(reason);
			this.mGateLongConnector = null;
		}
	}

	public void SendCF_PVP_StartWatchADWhenDead_Msg()
	{
		CF_PVP_StartWatchADWhenDead_Msg cF_PVP_StartWatchADWhenDead_Msg = new CF_PVP_StartWatchADWhenDead_Msg();
		this.Send(cF_PVP_StartWatchADWhenDead_Msg);
	}

	public void SendCF_PVP_RunBuyRelive_Cmd(int id)
	{
		CF_PVP_RunBuyRelive_Cmd cF_PVP_RunBuyRelive_Cmd = new CF_PVP_RunBuyRelive_Cmd();
		cF_PVP_RunBuyRelive_Cmd.data = id;
		this.Send(cF_PVP_RunBuyRelive_Cmd);
	}

	/// <summary>
	/// The Debug.Log line runs before the message is queued, so it marks the request, not the
	/// actual send.
	/// </summary>
	public void SendCF_PVP_PlayerIsReady_Msg()
	{
		Debug.Log("SendCF_PVP_PlayerIsReady_Msg");
		CF_PVP_PlayerIsReady_Msg cF_PVP_PlayerIsReady_Msg = new CF_PVP_PlayerIsReady_Msg();
		// Sends milliseconds since startup as an int, truncated; for example, 12.3456 s becomes
		// 12345. The value fits in an int for roughly the first 24.8 days of run time.
		cF_PVP_PlayerIsReady_Msg.data = (int)(Time.realtimeSinceStartup * 1000f);
		this.Send(cF_PVP_PlayerIsReady_Msg);
	}

	/// <summary>
	/// The fight-server GM command carries only the command text.
	/// </summary>
	public void SendCF_GMCmd_Msg(string cmd)
	{
		CF_GMCmd_Msg cF_GMCmd_Msg = new CF_GMCmd_Msg();
		cF_GMCmd_Msg.data = cmd;
		this.Send(cF_GMCmd_Msg);
	}

	/// <summary>
	/// The gate GM command also carries the user id and auth token taken from GateHelper.
	/// </summary>
	public void SendCG_GMCmd_Msg(string cmd)
	{
		CG_GMCmd_Msg cG_GMCmd_Msg = new CG_GMCmd_Msg();
		GateHelper.FetchLoginAuthData(out cG_GMCmd_Msg.user_id, out cG_GMCmd_Msg.auth_token);
		cG_GMCmd_Msg.data = cmd;
		this.Send(cG_GMCmd_Msg);
	}

	public void SendCG_Pay_PollOrder_Cmd(string orderID)
	{
		NetHallPayOrder.SendCG_Pay_PollOrder_Cmd(orderID);
	}

	protected override bool OnGC_Pay_PollOrder_Msg(GC_Pay_PollOrder_Msg msg)
	{
		return NetHallPayOrder.OnGC_Pay_PollOrder_Msg(msg);
	}

	public void SendCG_Pay_CreateOrder_Cmd(int goods_id, EPayType type)
	{
		NetHallPayOrder.SendCG_Pay_CreateOrder_Cmd(goods_id, type);
	}

	/// <summary>
	/// Returns false whatever NetHallPayOrder does, unlike the poll-order handler, which returns
	/// the helper's result.
	/// </summary>
	protected override bool OnGC_Pay_CreateOrder_Msg(GC_Pay_CreateOrder_Msg msg)
	{
		NetHallPayOrder.OnGC_Pay_CreateOrder_Msg(msg);
		return false;
	}

	public void SendCG_SetNickName_Cmd(string name)
	{
		NetHallNickName.SendCG_SetNickName_Cmd(name);
	}

	protected override bool OnGC_SetNickName_Msg(GC_SetNickName_Msg msg)
	{
		return NetHallNickName.OnGC_SetNickName_Msg(msg);
	}

	public void SendCG_PassGuidePoint_Msg(EGuidePointBit nGuidePoint)
	{
		NetHallPoint.SendCG_PassGuidePoint_Msg(nGuidePoint);
	}

	public void SendCG_ActionPoint_Msg(EClientRecordPoint actionId, int userId = 0)
	{
	}

	/// <summary>
	/// Sends each action point once per device for the current user. The PlayerPrefs key is the
	/// action name followed by GateHelper's user id, for example "Foo" and 1234 give "Foo1234".
	/// Once that key exists, later calls return early. The userId parameter goes only to the
	/// helper, not into the key.
	/// </summary>
	public void SendCG_ActionPoint_Msg(EClientPoint actionId, int userId = 0)
	{
		string key = actionId.ToString() + GateHelper.GetUserId();
		if (PlayerPrefs.HasKey(key))
		{
			return;
		}
		PlayerPrefs.SetInt(key, 1);
		NetHallPoint.SendCG_ActionPoint_Msg(actionId, userId);
	}

	/// <summary>
	/// Returns true regardless of what the helper does.
	/// </summary>
	protected override bool OnGC_NoticeRedPointGroup_Msg(GC_NoticeRedPointGroup_Msg msg)
	{
		NetHallPoint.OnGC_NoticeRedPointGroup_Msg(msg);
		return true;
	}

	public void SendCG_DeviceEnter_Msg()
	{
		NetHallLogin.SendCG_DeviceEnter_Msg();
	}

	/// <summary>
	/// Keeps the world address only when world_port is non-zero, always with server id 0. Otherwise
	/// clears it, so no world connector opens when main UI data ends. The report timer is reset
	/// before the helper runs.
	/// </summary>
	protected override bool OnGC_Login_Response(GC_Login_Response msg)
	{
		if (msg.data.world_port != 0)
		{
			this.mWorldServerConfig = new DataServer();
			this.mWorldServerConfig.mServerId = 0;
			this.mWorldServerConfig.mHostName = msg.data.world_ip;
			this.mWorldServerConfig.mPort = msg.data.world_port;
		}
		else
		{
			this.mWorldServerConfig = null;
		}
		this.mLastReportOnlineTime = Time.unscaledTime;
		return NetHallLogin.OnGC_Login_Response(msg);
	}

	protected override bool OnGC_AddictionPreventionKickPlayer_Msg(GC_AddictionPreventionKickPlayer_Msg msg)
	{
		return NetHallLogin.OnGC_AddictionPreventionKickPlayer_Msg(msg);
	}

	protected override bool OnFC_PVP_ReplaceLogin_Msg(FC_PVP_ReplaceLogin_Msg msg)
	{
		return NetHallLogin.OnFC_PVP_ReplaceLogin_Msg(msg);
	}

	protected override bool OnGC_KickPlayerSession_Cmd(GC_KickPlayerSession_Cmd msg)
	{
		return NetHallLogin.OnGC_KickPlayerSession_Cmd(msg);
	}

	protected override bool OnGC_NoticeServerUTCTime_Msg(GC_NoticeServerUTCTime_Msg msg)
	{
		return NetHallLogin.OnGC_NoticeServerUTCTime_Msg(msg);
	}

	protected override bool OnGC_ADTransform_Msg(GC_ADTransform_Msg msg)
	{
		return NetHallLogin.OnGC_ADTransform_Msg(msg);
	}

	public void SendCG_PullMainUIData_Cmd()
	{
		NetHallFrontData.SendCG_PullMainUIData_Cmd();
	}

	protected override bool OnGC_NoticePlayerFrontData_Msg(GC_NoticePlayerFrontData_Msg msg)
	{
		return NetHallFrontData.OnGC_NoticePlayerFrontData_Msg(msg);
	}

	/// <summary>
	/// Reopens the world connector, closing any previous one, when a world address is known;
	/// otherwise clears the field. If ProtocolHelper.Int32TestBit reports bit 0 of msg.data, it
	/// also opens a gate connector with PullTeam. For example, a value of 5 (binary 101) opens it,
	/// and a value of 4 does not.
	/// </summary>
	protected override bool OnGC_NoticeMainUIDataEnd_Msg(GC_NoticeMainUIDataEnd_Msg msg)
	{
		if (this.mWorldServerConfig == null)
		{
			this.mWorldLongConnector = null;
		}
		else
		{
			if (this.mWorldLongConnector != null)
			{
				this.mWorldLongConnector.CloseLongConnector("ClosePreWorldHelper");
				this.mWorldLongConnector = null;
			}
			this.mWorldLongConnector = new ServerLongConnector();
			this.mWorldLongConnector.OpenLongConnector(this.mWorldServerConfig, 1, 10, "WorldServer", EVerifyAuthType.ChatSystem);
		}
		if (ProtocolHelper.Int32TestBit(msg.data, 0))
		{
			this.OpenGateLongConnector(EVerifyAuthType.PullTeam);
		}
		// The connector work above finishes before the front-data helper sees the end notice.
		return NetHallFrontData.OnGC_NoticeMainUIDataEnd_Msg(msg);
	}

	public void SendCG_PullPassMapList_Cmd()
	{
		NetHallPassMapList.SendCG_PullPassMapList_Cmd();
	}

	protected override bool OnGC_NoticePassMapList_Msg(GC_NoticePassMapList_Msg msg)
	{
		return NetHallPassMapList.OnGC_NoticePassMapList_Msg(msg);
	}

	protected override bool OnGC_NoticeMapArchiveList_Msg(GC_NoticeMapArchiveList_Msg msg)
	{
		return NetHallPassMapList.OnGC_NoticeMapArchiveList_Msg(msg);
	}

	/// <summary>
	/// The skin, item, shop, avatar and pet methods below only pass their arguments to the matching
	/// NetHall helper and return its result.
	/// </summary>
	public void SendCG_SetCtrlSkin_Cmd(int id)
	{
		NetHallSkin.SendCG_SetCtrlSkin_Cmd(id);
	}

	protected override bool OnGC_SetCtrlSkin_Msg(GC_SetCtrlSkin_Msg msg)
	{
		return NetHallSkin.OnGC_SetCtrlSkin_Msg(msg);
	}

	public void SendCG_PullSkinList_Cmd()
	{
		NetHallSkin.SendCG_PullSkinList_Cmd();
	}

	protected override bool OnGC_NoticeSkinList_Msg(GC_NoticeSkinList_Msg msg)
	{
		return NetHallSkin.OnGC_NoticeSkinList_Msg(msg);
	}

	protected override bool OnGC_NoticeRoleInfo_Msg(GC_NoticeRoleInfo_Msg msg)
	{
		return NetHallSkin.OnGC_NoticeRoleInfo_Msg(msg);
	}

	public void SendCG_PullItemList_Cmd()
	{
		NetHallItemList.SendCG_PullItemList_Cmd();
	}

	protected override bool OnGC_NoticeItemList_Msg(GC_NoticeItemList_Msg msg)
	{
		return NetHallItemList.OnGC_NoticeItemList_Msg(msg);
	}

	protected override bool OnGC_NoticeItemUnit_Msg(GC_NoticeItemUnit_Msg msg)
	{
		return NetHallItemList.OnGC_NoticeItemUnit_Msg(msg);
	}

	/// <summary>
	/// Returns false no matter what the popup helper does.
	/// </summary>
	protected override bool OnGC_PopupObtainItemList_Msg(GC_PopupObtainItemList_Msg msg)
	{
		NetHallItemList.OnGC_PopupObtainItemList_Msg(msg);
		return false;
	}

	public void SendCG_LevelUpSkill_Cmd(int roleID, int skillIndex)
	{
		NetHallSkillLevelUp.SendCG_LevelUpSkill_Cmd(roleID, skillIndex);
	}

	public void SendCG_LevelUpEquip_Cmd(int roleID, int equipPart)
	{
		NetHallEquipLevelUp.SendCG_LevelUpEquip_Cmd(roleID, equipPart);
	}

	public void SendCG_PullShopList_Cmd()
	{
		NetHallShopGoods.SendCG_PullShopList_Cmd();
	}

	protected override bool OnGC_NoticeShopList_Msg(GC_NoticeShopList_Msg msg)
	{
		return NetHallShopGoods.OnGC_NoticeShopList_Msg(msg);
	}

	protected override bool OnGC_NoticeShopUnit_Msg(GC_NoticeShopUnit_Msg msg)
	{
		return NetHallShopGoods.OnGC_NoticeShopUnit_Msg(msg);
	}

	public void SendCG_BuyGoods_Cmd(int id, int count)
	{
		NetHallShopGoods.SendCG_BuyGoods_Cmd(id, count);
	}

	protected override bool OnGC_BuyGoods_Msg(GC_BuyGoods_Msg msg)
	{
		return NetHallShopGoods.OnGC_BuyGoods_Msg(msg);
	}

	public void SendCG_SetAvatar_Cmd(int id)
	{
		NetHallAvatar.SendCG_SetAvatar_Cmd(id);
	}

	protected override bool OnGC_SetAvatar_Msg(GC_SetAvatar_Msg msg)
	{
		return NetHallAvatar.OnGC_SetAvatar_Msg(msg);
	}

	public void SendCG_PullAvatarList_Cmd()
	{
		NetHallAvatar.SendCG_PullAvatarList_Cmd();
	}

	protected override bool OnGC_NoticeAvatarList_Msg(GC_NoticeAvatarList_Msg msg)
	{
		return NetHallAvatar.OnGC_NoticeAvatarList_Msg(msg);
	}

	public void SendCG_DailySign_Cmd(int data = 0)
	{
		NetHallSign.SendCG_DailySign_Cmd(data);
	}

	/// <summary>
	/// Built inline rather than through a helper; Net.Get() is this same instance, so the command
	/// goes into this queue.
	/// </summary>
	public void SendCG_ShopWatchADReward_Cmd()
	{
		CG_ShopWatchADReward_Cmd cG_ShopWatchADReward_Cmd = new CG_ShopWatchADReward_Cmd();
		GateHelper.FetchLoginAuthData(out cG_ShopWatchADReward_Cmd.user_id, out cG_ShopWatchADReward_Cmd.auth_token);
		Net.Get().Send(cG_ShopWatchADReward_Cmd);
	}

	public void SendCG_SetCtrlPet_Cmd(int id)
	{
		NetHallPet.SendCG_SetCtrlPet_Cmd(id);
	}

	protected override bool OnGC_SetCtrlPet_Msg(GC_SetCtrlPet_Msg msg)
	{
		return NetHallPet.OnGC_SetCtrlPet_Msg(msg);
	}

	public void SendCG_SetPetNick_Cmd(int petId, string petNick)
	{
		NetHallPet.SendCG_SetPetNick_Cmd(petId, petNick);
	}

	protected override bool OnGC_SetPetNick_Msg(GC_SetPetNick_Msg msg)
	{
		return NetHallPet.OnGC_SetPetNick_Msg(msg);
	}

	public void SendCG_PullPetList_Cmd()
	{
		NetHallPet.SendCG_PullPetList_Cmd();
	}

	protected override bool OnGC_NoticePetList_Msg(GC_NoticePetList_Msg msg)
	{
		return NetHallPet.OnGC_NoticePetList_Msg(msg);
	}

	protected override bool OnGC_NoticePetData_Msg(GC_NoticePetData_Msg msg)
	{
		return NetHallPet.OnGC_NoticePetData_Msg(msg);
	}

	public void SendCG_FeedPetExpItem_Cmd(FeedPetExpItemCmd feedCmdData)
	{
		NetHallPet.SendCG_FeedPetExpItem_Cmd(feedCmdData);
	}

	/// <summary>
	/// Both mail notice handlers return true regardless of the helper.
	/// </summary>
	protected override bool OnGC_NoticeMailSummaryList_Msg(GC_NoticeMailSummaryList_Msg msg)
	{
		NetHallMail.OnGC_NoticeMailSummaryList_Msg(msg);
		return true;
	}

	protected override bool OnGC_NoticeMailData_Msg(GC_NoticeMailData_Msg msg)
	{
		NetHallMail.OnGC_NoticeMailData_Msg(msg);
		return true;
	}

	public void SendCG_PullMailSummaryList_Cmd()
	{
		NetHallMail.SendCG_PullMailSummaryList_Cmd();
	}

	public void SendCG_PullMailData_Cmd(int mailUid)
	{
		NetHallMail.SendCG_PullMailData_Cmd(mailUid);
	}

	public void SendCG_PickUpMailAttach_Cmd(int mailUid)
	{
		NetHallMail.SendCG_PickUpMailAttach_Cmd(mailUid);
	}

	/// <summary>
	/// Takes no mail id; which mails are deleted is left to NetHallMail.
	/// </summary>
	public void SendCG_DeleteMail_Cmd()
	{
		NetHallMail.SendCG_DeleteMail_Cmd();
	}

	public void SendCG_QueryPlayerInfo_Cmd(string data)
	{
		NetHallFriend.SendCG_QueryPlayerInfo_Cmd(data);
	}

	protected override bool OnGC_NoticePlayerInfoCard_Msg(GC_NoticePlayerInfoCard_Msg msg)
	{
		return NetHallFriend.OnGC_NoticePlayerInfoCard_Msg(msg);
	}

	public void SendCG_RaiseFriendApplyRecord_Cmd(int targetID)
	{
		NetHallFriend.SendCG_RaiseFriendApplyRecord_Cmd(targetID);
	}

	public void SendCG_PullFriendApplyList_Cmd()
	{
		NetHallFriend.SendCG_PullFriendApplyList_Cmd();
	}

	protected override bool OnGC_NoticeFriendApplyList_Msg(GC_NoticeFriendApplyList_Msg msg)
	{
		return NetHallFriend.OnGC_NoticeFriendApplyList_Msg(msg);
	}

	public void SendCG_CloseFriendApply_Cmd(CloseFriendApplyCmd closeCMD)
	{
		NetHallFriend.SendCG_CloseFriendApply_Cmd(closeCMD);
	}

	public void SendCG_PullFriendList_Cmd()
	{
		NetHallFriend.SendCG_PullFriendList_Cmd();
	}

	protected override bool OnGC_NoticeFriendInfoPage_Msg(GC_NoticeFriendInfoPage_Msg msg)
	{
		return NetHallFriend.OnGC_NoticeFriendInfoPage_Msg(msg);
	}

	public void SendCG_DeleteFriendRecord_Cmd(int targetID)
	{
		NetHallFriend.SendCG_DeleteFriendRecord_Cmd(targetID);
	}

	public void SendCG_PullRecommendFriendList_Cmd()
	{
		NetHallFriend.SendCG_PullRecommendFriendList_Cmd();
	}

	protected override bool OnGC_NoticeRecommendFriendList_Msg(GC_NoticeRecommendFriendList_Msg msg)
	{
		return NetHallFriend.OnGC_NoticeRecommendFriendList_Msg(msg);
	}

	public void SendCG_ReportIllegalPlayer_Cmd(ReportIllegalPlayerCmd reportCmd)
	{
		NetHallFriend.SendCG_ReportIllegalPlayer_Cmd(reportCmd);
	}

	public void SendCG_PullPlayerDataCard_Cmd()
	{
		NetHallDataCard.SendCG_PullPlayerDataCard_Cmd();
	}

	protected override bool OnGC_NoticePlayerDataCard_Msg(GC_NoticePlayerDataCard_Msg msg)
	{
		return NetHallDataCard.OnGC_NoticePlayerDataCard_Msg(msg);
	}

	public void SendCG_PullPlayerDataCard_Cmd(int id)
	{
		NetHallDataCard.SendCG_PullPlayerDataCard_Cmd(id);
	}

	public void SendCG_BindPhoneNumber_Cmd(string phoneNumber, string verifyCode, string realName, string idCardNumber)
	{
		NetHallAccount.SendCG_BindPhoneNumber_Cmd(phoneNumber, verifyCode, realName, idCardNumber);
	}

	protected override bool OnGC_BindPhoneNumber_Msg(GC_BindPhoneNumber_Msg msg)
	{
		return NetHallAccount.OnGC_BindPhoneNumber_Msg(msg);
	}

	public void SendCG_SendSMS_Cmd(string phoneNumber, ESMSType type)
	{
		NetHallAccount.SendCG_SendSMS_Cmd(phoneNumber, type);
	}

	protected override bool OnGC_SendSMS_Msg(GC_SendSMS_Msg msg)
	{
		return NetHallAccount.OnGC_SendSMS_Msg(msg);
	}

	public void SendCG_GetUserToken_Cmd()
	{
		NetHallAccount.SendCG_GetUserToken_Cmd();
	}

	protected override bool OnGC_GetUserToken_Msg(GC_GetUserToken_Msg msg)
	{
		return NetHallAccount.OnGC_GetUserToken_Msg(msg);
	}

	protected override bool OnGC_NoticeResponseCode_Msg(GC_NoticeResponseCode_Msg msg)
	{
		NetHallAccount.OnGC_NoticeResponseCode_Msg(msg);
		return true;
	}

	public void SendCG_PullMissionList_Cmd()
	{
		NetHallAdventureDiary.SendCG_PullMissionList_Cmd();
	}

	protected override bool OnGC_NoticeMissionList_Msg(GC_NoticeMissionList_Msg msg)
	{
		return NetHallAdventureDiary.OnGC_NoticeMissionList_Msg(msg);
	}

	public void SendCG_PickMissionItemReward_Cmd(int id)
	{
		NetHallAdventureDiary.SendCG_PickMissionItemReward_Cmd(id);
	}

	public void SendCG_PickMissionPointReward_Cmd(int id)
	{
		NetHallAdventureDiary.SendCG_PickMissionPointReward_Cmd(id);
	}

	protected override bool OnGC_NoticePlayerMissionPoint_Msg(GC_NoticePlayerMissionPoint_Msg msg)
	{
		return NetHallAdventureDiary.OnGC_NoticePlayerMissionPoint_Msg(msg);
	}

	protected override bool OnGC_NoticeDoneAchievementItem_Msg(GC_NoticeDoneAchievementItem_Msg msg)
	{
		NetHallAdventureDiary.OnGC_NoticeDoneAchievementItem_Msg(msg);
		return false;
	}

	public void SendCG_PullAchievementList_Cmd(int id)
	{
		NetHallAdventureDiary.SendCG_PullAchievementList_Cmd(id);
	}

	protected override bool OnGC_NoticeAchievementList_Msg(GC_NoticeAchievementList_Msg msg)
	{
		return NetHallAdventureDiary.OnGC_NoticeAchievementList_Msg(msg);
	}

	public void SendCG_PickAchievementItemReward_Cmd(int id)
	{
		NetHallAdventureDiary.SendCG_PickAchievementItemReward_Cmd(id);
	}

	public void SendCG_PickAchievementPointReward_Cmd(int id)
	{
		NetHallAdventureDiary.SendCG_PickAchievementPointReward_Cmd(id);
	}

	protected override bool OnGC_NoticePlayerAchievementPoint_Msg(GC_NoticePlayerAchievementPoint_Msg msg)
	{
		return NetHallAdventureDiary.OnGC_NoticePlayerAchievementPoint_Msg(msg);
	}

	public void SendCG_PullAchievementProgress_Cmd()
	{
		NetHallAdventureDiary.SendCG_PullAchievementProgress_Cmd();
	}

	protected override bool OnGC_NoticeAchievementProgress_Msg(GC_NoticeAchievementProgress_Msg msg)
	{
		return NetHallAdventureDiary.OnGC_NoticeAchievementProgress_Msg(msg);
	}

	protected override bool OnGC_UseGiftCode_Msg(GC_UseGiftCode_Msg msg)
	{
		return NetHallGiftCode.OnGC_UseGiftCode_Msg(msg);
	}

	public void SendCG_UseGiftCode_Cmd(string codeValue)
	{
		NetHallGiftCode.SendCG_UseGiftCode_Cmd(codeValue);
	}

	public void SendCG_SkipTowerLevel_Cmd()
	{
		NetHallBattleTower.SendCG_SkipTowerLevel_Cmd();
	}

	public void SendCG_PickTowerDailyPrize_Cmd()
	{
		NetHallBattleTower.SendCG_PickTowerDailyPrize_Cmd();
	}

	public void SendCG_PullPublicBitset_Cmd()
	{
		NetHallQuestion.SendCG_PullPublicBitset_Cmd();
	}

	/// <summary>
	/// The public bitset is stored in DataCenterPlayerInfo before the helper runs, so the helper
	/// already sees the new value.
	/// </summary>
	protected override bool OnGC_NoticePublicBitset_Msg(GC_NoticePublicBitset_Msg msg)
	{
		SingletonObject<DataCenterPlayerInfo>.Get().publicBitset.value = msg.data;
		return NetHallQuestion.OnGC_NoticePublicBitset_Msg(msg);
	}

	public void SendCG_PlayerExitMatch_Cmd()
	{
		NetBattleMatch.SendCG_PlayerExitMatch_Cmd();
	}

	public void SendCG_PlayerEnterMatch_Cmd()
	{
		NetBattleMatch.SendCG_PlayerEnterMatch_Cmd();
	}

	protected override bool OnGC_PlayerEnterMatch_Success(GC_PlayerEnterMatch_Success msg)
	{
		return NetBattleMatch.OnGC_PlayerEnterMatch_Success(msg);
	}

	protected override bool OnGC_PlayerExitMatch_Msg(GC_PlayerExitMatch_Msg msg)
	{
		return NetBattleMatch.OnGC_PlayerExitMatch_Msg(msg);
	}

	protected override bool OnFC_PVP_HatchMonsterProgress_Msg(FC_PVP_HatchMonsterProgress_Msg msg)
	{
		return NetBattle.OnFC_PVP_HatchMonsterProgress_Msg(msg);
	}

	protected override bool OnFC_PVP_NoticeActorPositionList_Msg(FC_PVP_NoticeActorPositionList_Msg msg)
	{
		return NetBattle.OnFC_PVP_NoticeActorPositionList_Msg(msg);
	}

	/// <summary>
	/// Fight-server response codes share ProcessErrorResponse with nParam 0, and the method always
	/// returns true.
	/// </summary>
	protected override bool OnFC_PVP_NoticeResponseCode_Msg(FC_PVP_NoticeResponseCode_Msg msg)
	{
		this.ProcessErrorResponse(msg.data);
		return true;
	}

	protected override bool OnFC_PVP_NoticeFightMaxLeftSeconds_Msg(FC_PVP_NoticeFightMaxLeftSeconds_Msg msg)
	{
		return NetBattle.OnFC_PVP_NoticeFightMaxLeftSeconds_Msg(msg);
	}

	protected override bool OnFC_PVP_NoticeHighPressWave_Msg(FC_PVP_NoticeHighPressWave_Msg msg)
	{
		return NetBattle.OnFC_PVP_NoticeHighPressWave_Msg(msg);
	}

	protected override bool OnFC_PVP_ActorCurHP_Msg(FC_PVP_ActorCurHP_Msg msg)
	{
		return NetBattleActorProperty.OnFC_PVP_ActorCurHP_Msg(msg);
	}

	protected override bool OnFC_PVP_ActorMaxHP_Msg(FC_PVP_ActorMaxHP_Msg msg)
	{
		return NetBattleActorProperty.OnFC_PVP_ActorMaxHP_Msg(msg);
	}

	protected override bool OnFC_PVP_NoticeActorNextRandIndex_Msg(FC_PVP_NoticeActorNextRandIndex_Msg msg)
	{
		return NetBattleActorProperty.OnFC_PVP_NoticeActorNextRandIndex_Msg(msg);
	}

	protected override bool OnFC_PVP_ActorAddEnemyCamp_Msg(FC_PVP_ActorAddEnemyCamp_Msg msg)
	{
		return NetBattleActorProperty.OnFC_PVP_ActorAddEnemyCamp_Msg(msg);
	}

	protected override bool OnFC_PVP_NoticeRewardPlayerExp_Msg(FC_PVP_NoticeRewardPlayerExp_Msg msg)
	{
		return NetBattleActorProperty.OnFC_PVP_NoticeRewardPlayerExp_Msg(msg);
	}

	protected override bool OnFC_PVP_NoticeActorData_Msg(FC_PVP_NoticeActorData_Msg msg)
	{
		return NetBattleActor.OnFC_PVP_NoticeActorData_Msg(msg);
	}

	/// <summary>
	/// A public entry point, separate from the protected override above, that calls a different
	/// helper method and always returns false.
	/// </summary>
	public bool _OnFC_PVP_NoticeActorData_Msg(FC_PVP_NoticeActorData_Msg msg)
	{
		NetBattleActor._OnFC_PVP_NoticeActorData_Msg(msg);
		return false;
	}

	protected override bool OnFC_PVP_DestroyActor_Msg(FC_PVP_DestroyActor_Msg msg)
	{
		return NetBattleActor.OnFC_PVP_DestroyActor_Msg(msg);
	}

	public void SendCG_ClearEnterCopyMapToken_Cmd()
	{
		NetBattleCopymap.SendCG_ClearEnterCopyMapToken_Cmd();
	}

	public void SendCF_PVP_PullCopyMapDebugInfo_Cmd()
	{
		NetBattleCopymap.SendCF_PVP_PullCopyMapDebugInfo_Cmd();
	}

	protected override bool OnFC_PVP_NoticeCopyMapDebugInfo_Msg(FC_PVP_NoticeCopyMapDebugInfo_Msg msg)
	{
		return NetBattleCopymap.OnFC_PVP_NoticeCopyMapDebugInfo_Msg(msg);
	}

	public void SendCF_PVP_ExitCopyMap_Cmd()
	{
		NetBattleCopymap.SendCF_PVP_ExitCopyMap_Cmd();
	}

	public void SendCF_PVP_SaveAndExit_Msg()
	{
		NetBattleCopymap.SendCF_PVP_SaveAndExit_Msg();
	}

	/// <summary>
	/// Entering a copy map clears fight chat history and closes both long connectors with the
	/// reason "EnterCopy". Until they are reopened, long gate and world messages are dropped in
	/// LateUpdate, and team and private chat fall back to the fight server.
	/// </summary>
	protected override bool OnGC_NoticeEnterCopyMapToken_Msg(GC_NoticeEnterCopyMapToken_Msg msg)
	{
		SingletonObject<DataCenterChatMsg>.Get().ClearFightChatHistory();
		if (this.mWorldLongConnector != null)
		{
			this.mWorldLongConnector.CloseLongConnector("EnterCopy");
			this.mWorldLongConnector = null;
		}
		if (this.mGateLongConnector != null)
		{
			this.mGateLongConnector.CloseLongConnector("EnterCopy");
			this.mGateLongConnector = null;
		}
		return NetBattleCopymap.OnGC_NoticeEnterCopyMapToken_Msg(msg);
	}

	protected override bool OnFC_PVP_EnterCopyMap_Msg(FC_PVP_EnterCopyMap_Msg msg)
	{
		return NetBattleCopymap.OnFC_PVP_EnterCopyMap_Msg(msg);
	}

	protected override bool OnFC_PVP_ExitCopyMap_Msg(FC_PVP_ExitCopyMap_Msg msg)
	{
		return NetBattleCopymap.OnFC_PVP_ExitCopyMap_Msg(msg);
	}

	protected override bool OnFC_PVP_SwitchMapScene_Msg(FC_PVP_SwitchMapScene_Msg msg)
	{
		return NetBattleCopymap.OnFC_PVP_SwitchMapScene_Msg(msg);
	}

	protected override bool OnFC_PVP_CopyIsReady_Msg(FC_PVP_CopyIsReady_Msg msg)
	{
		return NetBattleCopymap.OnFC_PVP_CopyIsReady_Msg(msg);
	}

	protected override bool OnFC_PVP_SlowDownPlay_Msg(FC_PVP_SlowDownPlay_Msg msg)
	{
		return NetBattleCopymap.OnFC_PVP_SlowDownPlay_Msg(msg);
	}

	/// <summary>
	/// The battle sends and handlers from here on forward unchanged to their NetBattle helpers.
	/// </summary>
	public void SendCF_PVP_SyncActorMove_Cmd(int globalID, Vector3 from, Vector3 to, float duration)
	{
		NetBattleActorPosition.SendCF_PVP_SyncActorMove_Cmd(globalID, from, to, duration);
	}

	protected override bool OnFC_PVP_SyncActorMove_Msg(FC_PVP_SyncActorMove_Msg msg)
	{
		return NetBattleActorPosition.OnFC_PVP_SyncActorMove_Msg(msg);
	}

	protected override bool OnFC_PVP_EnforceSetActorPosition_Msg(FC_PVP_EnforceSetActorPosition_Msg msg)
	{
		return NetBattleActorPosition.OnFC_PVP_EnforceSetActorPosition_Msg(msg);
	}

	public void SendCF_PVP_SummonMonster_Cmd(int actorId, List<PVPSummonMonsterUnit> units)
	{
		NetBattleUseSkill.SendCF_PVP_SummonMonster_Cmd(actorId, units);
	}

	public void SendCF_PVP_SyncSkillBegin_Cmd(int attackerID, Vector3 attackerPos, EActorSkill skillIndex, int targetID, Vector3 targetPos)
	{
		NetBattleUseSkill.SendCF_PVP_SyncSkillBegin_Cmd(attackerID, attackerPos, skillIndex, targetID, targetPos);
	}

	public void SendCF_PVP_SyncSkillEnd_Cmd(int globalID, EActorSkill skillIndex)
	{
		NetBattleUseSkill.SendCF_PVP_SyncSkillEnd_Cmd(globalID, skillIndex);
	}

	public void SendCF_PVP_SyncSkillHitTarget_Cmd(int attackerID, EActorSkill skillIndex, int targetID, int randIndex, int targetIndex)
	{
		NetBattleUseSkill.SendCF_PVP_SyncSkillHitTarget_Cmd(attackerID, skillIndex, targetID, randIndex, targetIndex);
	}

	protected override bool OnFC_PVP_SyncSkillBegin_Msg(FC_PVP_SyncSkillBegin_Msg msg)
	{
		return NetBattleUseSkill.OnFC_PVP_SyncSkillBegin_Msg(msg);
	}

	protected override bool OnFC_PVP_SyncSkillEnd_Msg(FC_PVP_SyncSkillEnd_Msg msg)
	{
		return NetBattleUseSkill.OnFC_PVP_SyncSkillEnd_Msg(msg);
	}

	protected override bool OnFC_PVP_ClearSkillCD_Msg(FC_PVP_ClearSkillCD_Msg msg)
	{
		return NetBattleUseSkill.OnFC_PVP_ClearSkillCD_Msg(msg);
	}

	protected override bool OnFC_PVP_BeakBack_Msg(FC_PVP_BeakBack_Msg msg)
	{
		return NetBattleUseSkill.OnFC_PVP_BeakBack_Msg(msg);
	}

	protected override bool OnFC_PVP_PullClose_Msg(FC_PVP_PullClose_Msg msg)
	{
		return NetBattleUseSkill.OnFC_PVP_PullClose_Msg(msg);
	}

	public void SendCF_PVP_ReportVisibilityActor_Msg(int selfID, int targetID, bool f)
	{
		NetBattleUseSkill.SendCF_PVP_ReportVisibilityActor_Msg(selfID, targetID, f);
	}

	public void SendCF_PVP_ChoseSceneRewardBuffId_Msg(int id)
	{
		NetBattleBuf.SendCF_PVP_ChoseSceneRewardBuffId_Msg(id);
	}

	protected override bool OnFC_PVP_AddBuffInst_Msg(FC_PVP_AddBuffInst_Msg msg)
	{
		return NetBattleBuf.OnFC_PVP_AddBuffInst_Msg(msg);
	}

	protected override bool OnFC_PVP_RemoveBuffInst_Msg(FC_PVP_RemoveBuffInst_Msg msg)
	{
		return NetBattleBuf.OnFC_PVP_RemoveBuffInst_Msg(msg);
	}

	protected override bool OnFC_PVP_SyncBuffInstLayer_Msg(FC_PVP_SyncBuffInstLayer_Msg msg)
	{
		return NetBattleBuf.OnFC_PVP_SyncBuffInstLayer_Msg(msg);
	}

	protected override bool OnFC_PVP_NoticeSceneRewardBuffList_Msg(FC_PVP_NoticeSceneRewardBuffList_Msg msg)
	{
		return NetBattleBuf.OnFC_PVP_NoticeSceneRewardBuffList_Msg(msg);
	}

	protected override bool OnFC_PVP_FinalRewardUI_Msg(FC_PVP_FinalRewardUI_Msg msg)
	{
		return NetBattleFinalReward.OnFC_PVP_FinalRewardUI_Msg(msg);
	}

	public void SendCF_ReportIllegalPlayer_Cmd(ReportIllegalPlayerCmd reportCmd)
	{
		NetBattleFinalReward.SendCF_ReportIllegalPlayer_Cmd(reportCmd);
	}

	protected override bool OnFC_PVP_NoticeFullItemList_Msg(FC_PVP_NoticeFullItemList_Msg msg)
	{
		return NetBattleItemList.OnFC_PVP_NoticeFullItemList_Msg(msg);
	}

	protected override bool OnFC_PVP_NoticeItemUnit_Msg(FC_PVP_NoticeItemUnit_Msg msg)
	{
		return NetBattleItemList.OnFC_PVP_NoticeItemUnit_Msg(msg);
	}

	protected override bool OnFC_PVP_NoticeGroundItemSummary_Msg(FC_PVP_NoticeGroundItemSummary_Msg msg)
	{
		return NetBattleDropItem.OnFC_PVP_NoticeGroundItemSummary_Msg(msg);
	}

	protected override bool OnFC_PVP_GroundItemFlyToActor_Cmd(FC_PVP_GroundItemFlyToActor_Cmd msg)
	{
		return NetBattleDropItem.OnFC_PVP_GroundItemFlyToActor_Cmd(msg);
	}

	protected override bool OnFC_PVP_ClearGroundItemList_Msg(FC_PVP_ClearGroundItemList_Msg msg)
	{
		return NetBattleDropItem.OnFC_PVP_ClearGroundItemList_Msg(msg);
	}

	protected override bool OnFC_PVP_AIMoveToPos_Cmd(FC_PVP_AIMoveToPos_Cmd msg)
	{
		return NetBattleMonsterAI.OnFC_PVP_AIMoveToPos_Cmd(msg);
	}

	protected override bool OnFC_PVP_AIAttach_Cmd(FC_PVP_AIAttach_Cmd msg)
	{
		return NetBattleMonsterAI.OnFC_PVP_AIAttach_Cmd(msg);
	}

	protected override bool OnFC_PVP_AIDetach_Cmd(FC_PVP_AIDetach_Cmd msg)
	{
		return NetBattleMonsterAI.OnFC_PVP_AIDetach_Cmd(msg);
	}

	protected override bool OnFC_PVP_AIStopMove_Cmd(FC_PVP_AIStopMove_Cmd msg)
	{
		return NetBattleMonsterAI.OnFC_PVP_AIStopMove_Cmd(msg);
	}

	protected override bool OnFC_PVP_AIStartAlertTarget_Cmd(FC_PVP_AIStartAlertTarget_Cmd msg)
	{
		return NetBattleMonsterAI.OnFC_PVP_AIStartAlertTarget_Cmd(msg);
	}

	protected override bool OnFC_PVP_AIStopAlertTarget_Cmd(FC_PVP_AIStopAlertTarget_Cmd msg)
	{
		return NetBattleMonsterAI.OnFC_PVP_AIStopAlertTarget_Cmd(msg);
	}

	public void SendCF_PVP_PauseFight_Cmd()
	{
		NetBattlePauseResume.SendCF_PVP_PauseFight_Cmd();
	}

	protected override bool OnFC_PVP_PauseFight_Msg(FC_PVP_PauseFight_Msg msg)
	{
		return NetBattlePauseResume.OnFC_PVP_PauseFight_Msg(msg);
	}

	public void SendCF_PVP_ResumeFight_Cmd()
	{
		NetBattlePauseResume.SendCF_PVP_ResumeFight_Cmd();
	}

	protected override bool OnFC_PVP_ResumeFight_Msg(FC_PVP_ResumeFight_Msg msg)
	{
		return NetBattlePauseResume.OnFC_PVP_ResumeFight_Msg(msg);
	}

	public void SendCF_PVP_ActorTouchTransferPort_Msg(int id)
	{
		NetBattleTransferPort.SendCF_PVP_ActorTouchTransferPort_Msg(id);
	}

	/// <summary>
	/// This handler and the save-and-exit one below return false regardless of the helper.
	/// </summary>
	protected override bool OnFC_PVP_NoticeTransferPortInfo_Msg(FC_PVP_NoticeTransferPortInfo_Msg msg)
	{
		NetBattleTransferPort.OnFC_PVP_NoticeTransferPortInfo_Msg(msg);
		return false;
	}

	protected override bool OnFC_PVP_NoticeSaveAndExitPoint_Msg(FC_PVP_NoticeSaveAndExitPoint_Msg msg)
	{
		NetBattleTransferPort.OnFC_PVP_NoticeSaveAndExitPoint_Msg(msg);
		return false;
	}

	protected override bool OnFC_PVP_NPCActivation_Msg(FC_PVP_NPCActivation_Msg msg)
	{
		return NetBattleNPC.OnFC_PVP_NPCActivation_Msg(msg);
	}

	public void SendCF_PVP_NPCInteractive_Cmd(int id, int param)
	{
		NetBattleNPC.SendCF_PVP_NPCInteractive_Cmd(id, param);
	}

	protected override bool OnFC_PVP_NPCInteractive_Msg(FC_PVP_NPCInteractive_Msg msg)
	{
		return NetBattleNPC.OnFC_PVP_NPCInteractive_Msg(msg);
	}

	protected override bool OnFC_PVP_NoticeNPCInteractiveAttribute_Msg(FC_PVP_NoticeNPCInteractiveAttribute_Msg msg)
	{
		return NetBattleNPC.OnFC_PVP_NoticeNPCInteractiveAttribute_Msg(msg);
	}

	protected override bool OnFC_PVP_NoticeGearState_Msg(FC_PVP_NoticeGearState_Msg msg)
	{
		return NetBattleNPC.OnFC_PVP_NoticeGearState_Msg(msg);
	}

	protected override bool OnFC_PVP_DoneSacrificeHouse_Msg(FC_PVP_DoneSacrificeHouse_Msg msg)
	{
		return NetBattleNPC.OnFC_PVP_DoneSacrificeHouse_Msg(msg);
	}

	public void SendCF_PVP_PullNPCSellItemList_Msg(int id)
	{
		NetBattleNPC.SendCF_PVP_PullNPCSellItemList_Msg(id);
	}

	protected override bool OnFC_PVP_NoticeNPCSellItemList_Msg(FC_PVP_NoticeNPCSellItemList_Msg msg)
	{
		return NetBattleNPC.OnFC_PVP_NoticeNPCSellItemList_Msg(msg);
	}

	public void SendCF_PVP_ActorTouchJumpPoint_Cmd(int id)
	{
		NetBattleNPC.SendCF_PVP_ActorTouchJumpPoint_Cmd(id);
	}

	/// <summary>
	/// Shows the error with nParam 0, since msg.param is used only for the chat-lock case.
	/// LoginAnotherWorldServer also closes the world connector. ChatBeLocked stores msg.param as
	/// the chat lock end time. Returns true in every case.
	/// </summary>
	protected override bool OnWC_NoticeResponseCode_Msg(WC_NoticeResponseCode_Msg msg)
	{
		this.ProcessErrorResponse(msg.data);
		if (EResponseCode.LoginAnotherWorldServer == msg.data)
		{
			if (this.mWorldLongConnector != null)
			{
				this.mWorldLongConnector.CloseLongConnector("LoginAnotherWorldServer");
				this.mWorldLongConnector = null;
			}
		}
		else if (EResponseCode.ChatBeLocked == msg.data)
		{
			SingletonObject<DataCenterChatMsg>.Get().SetChatLockEndTime(msg.param);
		}
		return true;
	}

	/// <summary>
	/// The team, fight and world chat notices all feed the same DataCenterChatMsg receiver.
	/// </summary>
	protected override bool OnGC_NoticeTeamChat_Msg(GC_NoticeTeamChat_Msg msg)
	{
		SingletonObject<DataCenterChatMsg>.Get().OnRecvChatMsg(msg.data);
		return true;
	}

	protected override bool OnFC_NoticeChat_Msg(FC_NoticeChat_Msg msg)
	{
		SingletonObject<DataCenterChatMsg>.Get().OnRecvChatMsg(msg.data);
		return true;
	}

	protected override bool OnWC_NoticeChat_Msg(WC_NoticeChat_Msg msg)
	{
		SingletonObject<DataCenterChatMsg>.Get().OnRecvChatMsg(msg.data);
		return true;
	}

	/// <summary>
	/// Routes chat by channel. Team goes to the gate when its connector is open, otherwise to the
	/// fight server. Fight always goes to the fight server. World always goes to the world path,
	/// which drops it when that connector is closed. Private prefers the world connector and falls
	/// back to fight. msgType is sent only on the world path, and other channels send nothing.
	/// </summary>
	public void SendChatMsg(EChatChannel channel, EChatMsgType msgType, string content, int receiverUid)
	{
		switch (channel)
		{
		case EChatChannel.Team:
			if (this.mGateLongConnector != null)
			{
				this.SendCG_SendTeamChat_Cmd(content);
			}
			else
			{
				this.SendCF_SendChat_Cmd(channel, content, receiverUid);
			}
			break;
		case EChatChannel.Fight:
			this.SendCF_SendChat_Cmd(channel, content, receiverUid);
			break;
		case EChatChannel.World:
			this.SendCW_SendChat_Cmd(channel, msgType, content, receiverUid);
			break;
		case EChatChannel.Private:
			if (this.mWorldLongConnector != null)
			{
				this.SendCW_SendChat_Cmd(channel, msgType, content, receiverUid);
			}
			else
			{
				this.SendCF_SendChat_Cmd(channel, content, receiverUid);
			}
			break;
		}
	}

	private void SendCG_SendTeamChat_Cmd(string content)
	{
		NetHallTeam.SendCG_SendTeamChat_Cmd(content);
	}

	/// <summary>
	/// Checks the connector before building the message, so a world chat sent while it is closed is
	/// dropped without reaching the LateUpdate log.
	/// </summary>
	private void SendCW_SendChat_Cmd(EChatChannel channel, EChatMsgType msgType, string content, int receiverUid)
	{
		if (this.mWorldLongConnector != null)
		{
			CW_SendChat_Cmd cW_SendChat_Cmd = new CW_SendChat_Cmd();
			cW_SendChat_Cmd.data.chat_channel = channel;
			cW_SendChat_Cmd.data.chat_msg_type = msgType;
			cW_SendChat_Cmd.data.chat_content = content;
			cW_SendChat_Cmd.data.receiver_user_id = receiverUid;
			this.Send(cW_SendChat_Cmd);
		}
	}

	private void SendCF_SendChat_Cmd(EChatChannel channel, string content, int receiverUid)
	{
		CF_SendChat_Cmd cF_SendChat_Cmd = new CF_SendChat_Cmd();
		cF_SendChat_Cmd.data.chat_channel = channel;
		cF_SendChat_Cmd.data.chat_content = content;
		cF_SendChat_Cmd.data.receiver_user_id = receiverUid;
		this.Send(cF_SendChat_Cmd);
	}

	/// <summary>
	/// Does nothing when the world connector is closed. Otherwise asks for the chat list with the
	/// minimum message serial that DataCenterChatMsg currently holds for this channel and remote
	/// user.
	/// </summary>
	public void SendCW_PullChatList_Cmd(int remoteUserId, EChatChannel channel)
	{
		if (this.mWorldLongConnector != null)
		{
			CW_PullChatList_Cmd cW_PullChatList_Cmd = new CW_PullChatList_Cmd();
			cW_PullChatList_Cmd.data.chat_channel = channel;
			cW_PullChatList_Cmd.data.remote_user_id = remoteUserId;
			cW_PullChatList_Cmd.data.min_chat_msg_sn = SingletonObject<DataCenterChatMsg>.Get().GetMinChatMsgSN(channel, remoteUserId);
			this.Send(cW_PullChatList_Cmd);
		}
	}

	/// <summary>
	/// Closes the world connector with reason "DisableWorldHelper"; does nothing when it is already
	/// closed.
	/// </summary>
	public void DisableWorldLongConnector()
	{
		if (this.mWorldLongConnector != null)
		{
			this.mWorldLongConnector.CloseLongConnector("DisableWorldHelper");
			this.mWorldLongConnector = null;
		}
	}

	/// <summary>
	/// Create-team clears the chat histories after calling the helper, while join and leave clear
	/// them before. Either way, the fight and team histories are emptied.
	/// </summary>
	public void SendCG_CreateTeam_Cmd()
	{
		NetHallTeam.SendCG_CreateTeam_Cmd();
		SingletonObject<DataCenterChatMsg>.Get().ClearFightChatHistory();
		SingletonObject<DataCenterChatMsg>.Get().ClearTeamChatHistory();
	}

	protected override bool OnGC_CreateTeam_Rst(GC_CreateTeam_Rst msg)
	{
		NetHallTeam.OnGC_CreateTeam_Rst(msg);
		return true;
	}

	protected override bool OnGC_NoticeTeamBaseInfo_Msg(GC_NoticeTeamBaseInfo_Msg msg)
	{
		NetHallTeam.OnGC_NoticeTeamBaseInfo_Msg(msg);
		return true;
	}

	protected override bool OnGC_NoticeTeamMemberState_Msg(GC_NoticeTeamMemberState_Msg msg)
	{
		NetHallTeam.OnGC_NoticeTeamMemberState_Msg(msg);
		return true;
	}

	public void SendCG_SetTeamReady_Cmd(int falg)
	{
		NetHallTeam.SendCG_SetTeamReady_Cmd(falg);
	}

	protected override bool OnGC_SetTeamReady_Failed(GC_SetTeamReady_Failed msg)
	{
		return NetHallTeam.OnGC_SetTeamReady_Failed(msg);
	}

	public void SendCG_JoinTeam_Cmd()
	{
		SingletonObject<DataCenterChatMsg>.Get().ClearFightChatHistory();
		SingletonObject<DataCenterChatMsg>.Get().ClearTeamChatHistory();
		NetHallTeam.SendCG_JoinTeam_Cmd();
	}

	public void SendCG_LeaveTeam_Cmd()
	{
		SingletonObject<DataCenterChatMsg>.Get().ClearFightChatHistory();
		SingletonObject<DataCenterChatMsg>.Get().ClearTeamChatHistory();
		NetHallTeam.SendCG_LeaveTeam_Cmd();
	}

	/// <summary>
	/// Closes the gate connector only when the leaving user is this client, compared against
	/// GateHelper's user id. When another member leaves, it stays open.
	/// </summary>
	protected override bool OnGC_LeaveTeam_Msg(GC_LeaveTeam_Msg msg)
	{
		NetHallTeam.OnGC_LeaveTeam_Msg(msg);
		if (msg.data == GateHelper.GetUserId())
		{
			this.CloseGateLongConnector("SelfLeaveTeam");
		}
		return true;
	}

	protected override bool OnGC_JoinTeam_Rst(GC_JoinTeam_Rst msg)
	{
		NetHallTeam.OnGC_JoinTeam_Rst(msg);
		return true;
	}

	protected override bool OnGC_JoinTeam_Msg(GC_JoinTeam_Msg msg)
	{
		NetHallTeam.OnGC_JoinTeam_Msg(msg);
		return true;
	}

	/// <summary>
	/// Static so the gate auth handler can call it for PullTeam without an instance reference.
	/// </summary>
	public static void SendCG_PullTeamData_Cmd()
	{
		NetHallTeam.SendCG_PullTeamData_Cmd();
	}

	public void SendCG_SwitchTeamCaptaion_Cmd(int userId)
	{
		NetHallTeam.SendCG_SwitchTeamCaptaion_Cmd(userId);
	}

	public void SendCG_SwitchTeamMapLevelId_Cmd(int mapLevelId)
	{
		NetHallTeam.SendCG_SwitchTeamMapLevelId_Cmd(mapLevelId);
	}

	protected override bool OnGC_PullTeamData_Rst(GC_PullTeamData_Rst msg)
	{
		NetHallTeam.OnGC_PullTeamData_Rst(msg);
		return true;
	}

	protected override bool OnGC_NoticeTeamMemberSkill_Msg(GC_NoticeTeamMemberSkill_Msg msg)
	{
		NetHallTeam.OnGC_NoticeTeamMemberSkill_Msg(msg);
		return true;
	}

	protected override bool OnGC_NoticeTeamMemberSkin_Msg(GC_NoticeTeamMemberSkin_Msg msg)
	{
		NetHallTeam.OnGC_NoticeTeamMemberSkin_Msg(msg);
		return true;
	}

	public void SendCG_KickTeamMember_Cmd(int userId)
	{
		NetHallTeam.SendCG_KickTeamMember_Cmd(userId);
	}

	/// <summary>
	/// Being kicked always closes the gate connector, after the helper has handled the message.
	/// </summary>
	protected override bool OnGC_TeamMemberBeKicked_Cmd(GC_TeamMemberBeKicked_Cmd msg)
	{
		NetHallTeam.OnGC_TeamMemberBeKicked_Cmd(msg);
		this.CloseGateLongConnector("BeKicked");
		return true;
	}

	public void SendCG_SetTeamMemberSkill_Cmd()
	{
		NetHallTeam.SendCG_SetTeamMemberSkill_Cmd();
	}

	/// <summary>
	/// Player feedback is sent through NetBattleSubmitAdvice with its type, content and contact
	/// unchanged.
	/// </summary>
	public void SendCG_PlayerFeedback_Cmd(int type, string content, string contact)
	{
		NetBattleSubmitAdvice.SendCG_PlayerFeedback_Cmd(type, content, contact);
	}
}
