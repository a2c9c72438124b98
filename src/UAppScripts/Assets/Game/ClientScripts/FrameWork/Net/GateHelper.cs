/*
 * Keeps static login and clock state and runs gate requests that each use their own connection.
 * SendGateRequest opens a ServerSocket to the current gate, which is picked from config on first
 * use, sends one message and records the request. UpdateGateResponse must then be called again and
 * again to poll every pending socket, pass each message to Net's gate dispatch, and drop the
 * request when it ends, fails, is lost, or runs past the timeout. LoginRoutine builds its request
 * from what SetLoginParam stored, so SetLoginParam has to be called first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NetIOLayer
{
	// 网关短连接请求: 每个请求一条连接, 收到 GC_KickPlayerSession_Cmd(ShortSessionEndOfRecvData) 或服务器断开即结束;
	// 回应在主线程 UpdateGateResponse 里交给 Net.GateDispatchMsg. 同时保存登录鉴权数据和服务器时钟
	public static class GateHelper
	{
		private const int GATE_REQUEST_TIMEOUT_MS = 30000;

		private class GateRequest
		{
			public string name;
			public ServerSocket socket;
		}

		private static int mUserId = 0;
		private static string mAuthToken = "";

		private static string mLoginAgent = "";
		private static string mLoginAccount = "";
		private static string mLoginPassword = "";

		/// <summary>
		/// Server time 1000 and local time 990 give an offset of 10, and GetServerUTCTime then
		/// returns local time plus 10.
		/// </summary>
		private static int mServerUTCTimeOffset = 0;	// 服务器UTC秒 - 本机UTC秒

		private static List<GateRequest> mGateRequests = new List<GateRequest>();

		public static void SetLoginParam(string agent, string account, string password)
		{
			// Nulls become "", so the login request never carries null credentials.
			mLoginAgent = agent ?? "";
			mLoginAccount = account ?? "";
			mLoginPassword = password ?? "";
		}

		// 用 SetLoginParam 的账号向网关发登录请求, 回应由 NetHallLogin.OnGC_Login_Response 处理
		public static void LoginRoutine()
		{
			CG_Login_Request msg = new CG_Login_Request();
			msg.data.protocol_version = Message.AQUARIUS_PROTOCOL_VERSION;
			msg.data.device_id = Util.DeviceUID();
			msg.data.device_model = SystemInfo.deviceModel;
			msg.data.client_platfrom = Util.GetDevicePlatformType();
			msg.data.client_version = Util.GetVersion();
			msg.data.agent_id = Util.GetAgentId();
			msg.data.account_channel = mLoginAgent;
			msg.data.account_key = mLoginAccount;
			msg.data.login_password = mLoginPassword;
			// ad_source is filled only when a ChannelBase singleton exists; otherwise it keeps the
			// request's default.
			if (SingletonObject<ChannelBase>.Get() != null)
			{
				msg.data.ad_source = SingletonObject<ChannelBase>.Get().GetADID();
			}
			SendGateRequest(msg);
		}

		public static void SetLoginAuthData(int userId, string authToken)
		{
			mUserId = userId;
			mAuthToken = authToken ?? "";
		}

		public static void FetchLoginAuthData(out int userId, out string authToken)
		{
			userId = mUserId;
			authToken = mAuthToken;
		}

		public static int GetUserId()
		{
			return mUserId;
		}

		public static void SyncServerUTCTime(int serverUTCTime)
		{
			// The offset is fixed at sync time, so a later jump in the local clock moves
			// GetServerUTCTime by the same amount until the next sync.
			mServerUTCTimeOffset = serverUTCTime - GetLocalUTCTime();
		}

		public static int GetServerUTCTime()
		{
			return GetLocalUTCTime() + mServerUTCTimeOffset;
		}

		public static void SendGateRequest(Message msg)
		{
			// With no gate the message is logged and dropped; nothing is queued for retry.
			DataServer gate = GetGateServer();
			if (gate == null)
			{
				MyLogger.LogError("SendGateRequest: no gate server, Msg," + msg.ToString());
				return;
			}
			GateRequest request = new GateRequest();
			request.name = msg.GetType().Name;
			// Each call opens its own socket, so two requests in a row are polled and closed
			// independently.
			request.socket = new ServerSocket("GateServer", gate.mHostName, gate.mPort, false);
			request.socket.Send(msg);
			mGateRequests.Add(request);
		}

		public static void UpdateGateResponse()
		{
			if (mGateRequests.Count == 0)
			{
				return;
			}
			// The loop works on a copy because finished requests are removed from the list inside
			// it.
			GateRequest[] requests = mGateRequests.ToArray();
			foreach (GateRequest request in requests)
			{
				// Loss is read before Poll, so messages that arrived before the connection dropped
				// are still dispatched in this pass before the request is removed.
				bool lost = request.socket.IsLost();
				bool finished = false;
				foreach (Message msg in request.socket.Poll())
				{
					GC_KickPlayerSession_Cmd kick = msg as GC_KickPlayerSession_Cmd;
					if (kick != null && kick.data == EResponseCode.ShortSessionEndOfRecvData)
					{
						finished = true;
					}
					// The end-marker kick is dispatched like any other message.
					Net.Get().GateDispatchMsg(msg);
				}

				// A connect failure ends the request at once. The 30000 ms limit is checked only
				// while the request is neither failed nor finished.
				if (request.socket.IsFailed())
				{
					MyLogger.LogError("GateRequestFailed: cannot connect gate server, Msg," + request.name);
					finished = true;
				}
				else if (!finished && request.socket.GetAliveMilliseconds() > GATE_REQUEST_TIMEOUT_MS)
				{
					MyLogger.LogError("GateRequestTimeout, Msg," + request.name);
					finished = true;
				}
				if (finished || lost)
				{
					request.socket.DisConnect();
					mGateRequests.Remove(request);
				}
			}
		}

		// 当前网关; 未选时取 gate_list 里第一个可见的
		private static DataServer GetGateServer()
		{
			// Null here, with no data center, or with no config and no gate chosen yet, makes
			// SendGateRequest log and drop the message.
			DataCenterServer dataCenterServer = SingletonObject<DataCenterServer>.Get();
			if (dataCenterServer == null)
			{
				return null;
			}
			// The first default gate found is stored in curGateServer, and later calls reuse it
			// without looking in the config again.
			if (dataCenterServer.curGateServer == null && SingletonObject<Config>.Get() != null)
			{
				ConfigServer configServer = SingletonObject<Config>.Get().gate_list.FindDefaultServer();
				if (configServer != null)
				{
					dataCenterServer.curGateServer = new DataServer(configServer);
				}
			}
			return dataCenterServer.curGateServer;
		}

		private static int GetLocalUTCTime()
		{
			// Unix seconds, cast to int.
			return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}
	}
}
