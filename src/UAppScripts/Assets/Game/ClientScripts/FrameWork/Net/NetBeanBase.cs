/*
 * Owns the single fight-server socket for its subclass. Init stores the server address, and
 * AsyncConnect replaces any existing socket with a new one to that address. OnAsyncConnectSuccess
 * sends the stored enter-copy-map token, if there is one, and then calls the subclass hook. Update
 * polls and dispatches received messages and disconnects when the socket reports it is lost.
 * Subclasses react through the three protected virtual hooks.
 */
using System.Collections.Generic;

namespace NetIOLayer
{
	// 战斗服连接: Net 的基类. 连上后用匹配得到的令牌进入副本, 收到的消息在主线程 Update 里分发
	public class NetBeanBase : ServerMsgHandler
	{
		protected ServerSocket mServerSocket = null;

		private DataServer mServerInfo = null;

		public void Init(DataServer serverInfo)
		{
			this.mServerInfo = serverInfo;
		}

		public void AsyncConnect()
		{
			// Closing first means a reconnect never leaves the previous socket open.
			this.CloseSocket();
			if (this.mServerInfo == null)
			{
				MyLogger.LogError("AsyncConnect: no fight server");
				return;
			}
			this.mServerSocket = new ServerSocket("FightServer", this.mServerInfo.mHostName, this.mServerInfo.mPort, true);
		}

		public bool IsRemoteServerConnected()
		{
			return this.mServerSocket != null && this.mServerSocket.IsConnected();
		}

		public void OnAsyncConnectSuccess()
		{
			DataCenterEnterMapToken dataCenter = SingletonObject<DataCenterEnterMapToken>.Get();
			// With no token nothing is sent, but the subclass success hook still runs.
			EnterCopyMapToken token = (dataCenter != null) ? dataCenter.GetEnterCopyMapToken() : null;
			if (token != null)
			{
				CF_PVP_EnterCopyMap_Cmd cmd = new CF_PVP_EnterCopyMap_Cmd();
				cmd.data = token;
				this.SendMsgToFightServer(cmd);
			}
			this.ConcreteAsyncConnectSuccess();
		}

		public void OnAsyncConnectFailed()
		{
			// Clearing the socket makes IsRemoteServerConnected false and turns Update into a
			// no-op.
			this.CloseSocket();
			this.ConcreteAsyncConnectFailed();
		}

		public virtual void Disconnect()
		{
			this.CloseSocket();
			this.ClearCachedMsgs();
		}

		public void Update()
		{
			if (this.mServerSocket == null)
			{
				return;
			}
			ServerSocket socket = this.mServerSocket;
			// Loss is read before polling, so messages received before the drop are still
			// dispatched.
			bool lost = socket.IsLost();
			List<Message> msgs = socket.Poll();
			foreach (Message msg in msgs)
			{
				this.DispatchMsg(msg);
			}
			// If a dispatched message led to a reconnect or disconnect, mServerSocket no longer
			// matches, and the old socket's loss must not tear down the new one.
			if (lost && this.mServerSocket == socket)
			{
				MyLogger.LogNotice("FightServerConnectionLost");
				this.Disconnect();
			}
		}

		public void SendMsgToFightServer(Message msg)
		{
			// When there is no socket, the message is logged and dropped, not queued.
			if (this.mServerSocket == null)
			{
				MyLogger.LogNotice("FightServerNotConnected,Msg," + msg.ToString());
				return;
			}
			this.mServerSocket.Send(msg);
		}

		private void CloseSocket()
		{
			if (this.mServerSocket != null)
			{
				this.mServerSocket.DisConnect();
				this.mServerSocket = null;
			}
		}

		protected virtual void ClearCachedMsgs()
		{
		}

		protected virtual void ConcreteAsyncConnectSuccess()
		{
		}

		protected virtual void ConcreteAsyncConnectFailed()
		{
		}
	}
}
