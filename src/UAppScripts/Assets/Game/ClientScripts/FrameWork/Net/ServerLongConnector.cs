/*
 * Keeps one persistent connection for Net. OpenLongConnector stores the target and makes the first
 * attempt, and the owner then calls Update every frame. Update hands each polled message to the
 * gate dispatcher or the general dispatcher, chosen by connector index. It retries a failed
 * connect one second later while attempts remain, and calls Fail when they run out, when the link
 * drops or when no server info was given. After CloseLongConnector or Fail, Update idles and sends
 * are dropped until the next open.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NetIOLayer
{
	// 到网关(组队、匹配)或世界服(聊天)的长连接: 连上后先发 CS_VerifyAuth_Cmd 鉴权,
	// 收到的消息交给 Net 分发; 连不上(重试用完)或被断开时通知 Net.OnLongConnectorFailed
	public class ServerLongConnector
	{
		private const float RETRY_DELAY_SECONDS = 1f;

		private DataServer mServerInfo = null;
		private int mConnectorIndex = 0;		// 0 网关, 1 世界服
		/// <summary>
		/// Total attempts including the first: 3 gives three connects, while 0 or 1 allows no
		/// retry.
		/// </summary>
		private int mMaxConnectTimes = 1;
		private string mServerName = "";
		private EVerifyAuthType mVerifyAuthType = EVerifyAuthType.Invalid;

		private ServerSocket mSocket = null;
		private int mConnectTimes = 0;
		private float mNextConnectTime = 0f;
		private bool mClosed = false;

		public void OpenLongConnector(DataServer serverInfo, int connectorIndex, int maxConnectTimes, string serverName, EVerifyAuthType verifyAuthType)
		{
			this.mServerInfo = serverInfo;
			this.mConnectorIndex = connectorIndex;
			this.mMaxConnectTimes = maxConnectTimes;
			this.mServerName = serverName;
			this.mVerifyAuthType = verifyAuthType;
			this.mConnectTimes = 0;
			this.mClosed = false;
			this.Connect();
		}

		public void CloseLongConnector(string reason)
		{
			MyLogger.LogNotice("CloseLongConnector," + this.mServerName + "," + reason);
			this.mClosed = true;
			if (this.mSocket != null)
			{
				this.mSocket.DisConnect();
				this.mSocket = null;
			}
		}

		public void SendLongMsgToServer(Message msg)
		{
			if (this.mClosed || this.mSocket == null)
			{
				MyLogger.LogNotice("LongConnectorNotOpen," + this.mServerName + ",Msg," + msg.ToString());
				return;
			}
			this.mSocket.Send(msg);
		}

		public void Update()
		{
			if (this.mClosed)
			{
				return;
			}
			if (this.mSocket == null)
			{
				if (this.mServerInfo == null)
				{
					this.Fail("NoServerInfo");
				}
				else if (Time.unscaledTime >= this.mNextConnectTime)
				{
					this.Connect();
				}
				return;
			}

			ServerSocket socket = this.mSocket;
			// Sampled before Poll, so a drop with lines still queued is reported on a later frame,
			// after those messages are dispatched.
			bool lost = socket.IsLost();
			List<Message> msgs = socket.Poll();
			foreach (Message msg in msgs)
			{
				if (this.mConnectorIndex == 0)
				{
					Net.Get().GateDispatchMsg(msg);
				}
				else
				{
					Net.Get().DispatchNetMsg(msg);
				}
				// A handler may call CloseLongConnector; the rest of this batch is then dropped
				// and no failure is reported.
				if (this.mClosed)
				{
					return;
				}
			}

			if (socket.IsFailed())
			{
				this.mSocket = null;
				if (this.mConnectTimes < this.mMaxConnectTimes)
				{
					this.mNextConnectTime = Time.unscaledTime + RETRY_DELAY_SECONDS;
				}
				else
				{
					this.Fail("ConnectFailed");
				}
			}
			else if (lost)
			{
				this.mSocket = null;
				this.Fail("ConnectionLost");
			}
		}

		private void Connect()
		{
			if (this.mServerInfo == null)
			{
				// 不在这里同步通知失败 (Net 会立刻重开世界服连接), 由 Update 通知
				MyLogger.LogError("OpenLongConnector: no server info for " + this.mServerName);
				return;
			}
			++this.mConnectTimes;
			this.mSocket = new ServerSocket(this.mServerName, this.mServerInfo.mHostName, this.mServerInfo.mPort, true);

			CS_VerifyAuth_Cmd verifyAuth = new CS_VerifyAuth_Cmd();
			GateHelper.FetchLoginAuthData(out verifyAuth.user_id, out verifyAuth.auth_token);
			verifyAuth.data = this.mVerifyAuthType;
			this.mSocket.Send(verifyAuth);
		}

		private void Fail(string reason)
		{
			MyLogger.LogNotice("LongConnectorFailed," + this.mServerName + "," + reason);
			// Set before notifying Net, so a reopen made inside OnLongConnectorFailed is not
			// undone here.
			this.mClosed = true;
			Net.Get().OnLongConnectorFailed(this.mServerName);
		}
	}
}
