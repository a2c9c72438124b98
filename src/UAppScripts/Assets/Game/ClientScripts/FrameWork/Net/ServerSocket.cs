/*
 * Runs one connection as a state shared by two threads. The receive thread moves Connecting to
 * Connected, Failed or Lost, while the main thread may set Closed, or Lost on a write error.
 * Writes from both threads go through mWriteLock, which keeps each message's serial number,
 * signature and bytes together. Messages sent before the link is up wait in mPendingMsgs and leave
 * only through Flush, which Send and Poll call. The owner must therefore keep polling for queued
 * sends and heartbeats to go out.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace NetIOLayer
{
	// 与服务器的一条TCP连接, 供短连接请求(GateHelper)、长连接(ServerLongConnector)和战斗连接(NetBeanBase)共用.
	// 线路格式: 一行一条消息 "#<msg_id hex>-<msg_sn hex>-<msg_sign hex>=<json>\n" (Message.EncodeToString/DecodeFromString).
	// 连接建立后先发 CS_ExchangeSecretKey_Cmd(data为客户端随机串), 服务器回 SC_ExchangeSecretKey_Msg, 其 data 即签名密钥;
	// msg_id > 255 的消息在拿到密钥前按顺序排队, 之后用 Message.BuildMsgSign(密钥) 签名再发. msg_sn 每条连接从1递增.
	// 收线程只把收到的行放进队列, 解码和分发都在主线程 (调用者每帧调 Poll).
	public class ServerSocket
	{
		private enum EState
		{
			Connecting,
			Connected,
			Failed,		// 没连上
			Lost,		// 连上后被断开
			Closed,		// 本端主动关闭
		}

		private const int HEARTBEAT_INTERVAL_MS = 5000;

		private string mName;
		private TcpClient mClient = new TcpClient();
		private NetworkStream mStream = null;
		private volatile EState mState = EState.Connecting;
		private object mWriteLock = new object();
		private ConcurrentQueue<string> mRecvLines = new ConcurrentQueue<string>();
		private Queue<Message> mPendingMsgs = new Queue<Message>();
		private string mSecret = null;
		private int mMsgSN = 0;
		private bool mHeartBeat;
		/// <summary>
		/// 0 means no ping yet, so UpdateHeartBeat sends the first ping on the first Poll after
		/// connecting, without waiting an interval.
		/// </summary>
		private int mHeartBeatIndex = 0;
		private int mLastPingTick = 0;
		private int mLastRtt = 0;
		/// <summary>
		/// Environment.TickCount wraps after about 24.9 days; the int subtraction in
		/// GetAliveMilliseconds still gives the right gap for shorter spans.
		/// </summary>
		private int mCreateTick = Environment.TickCount;
		private string mClientKey = ProtocolHelper.GenerateRandStr(16);	// 在主线程生成, 交换密钥时发给服务器

		public ServerSocket(string name, string host, int port, bool heartBeat)
		{
			this.mName = name;
			this.mHeartBeat = heartBeat;
			this.mClient.NoDelay = true;
			Thread thread = new Thread(() => this.Run(host, port));
			thread.IsBackground = true;
			thread.Name = "ServerSocket-" + name;
			thread.Start();
		}

		public bool IsConnected()
		{
			return this.mState == EState.Connected;
		}

		// 没连上
		public bool IsFailed()
		{
			return this.mState == EState.Failed;
		}

		// 连上后被服务器断开, 且收到的消息都已取走
		public bool IsLost()
		{
			return this.mState == EState.Lost && this.mRecvLines.IsEmpty;
		}

		public int GetAliveMilliseconds()
		{
			return Environment.TickCount - this.mCreateTick;
		}

		public void DisConnect()
		{
			if (this.mState == EState.Closed)
				return;
			// Closed is set before closing the client, so the receive thread, whose connect or
			// read then fails, finds a state other than Connecting or Connected and reports
			// neither Failed nor Lost.
			this.mState = EState.Closed;
			this.mPendingMsgs.Clear();
			this.mClient.Close();
		}

		// 发送一条消息(主线程调用): 需要签名的消息等到拿到密钥后再发
		public void Send(Message msg)
		{
			if (this.mState == EState.Closed || this.mState == EState.Failed || this.mState == EState.Lost)
			{
				MyLogger.LogNotice("ServerSocketNotConnected," + this.mName + ",Msg," + msg.ToString());
				return;
			}
			this.mPendingMsgs.Enqueue(msg);
			this.Flush();
		}

		// 取出收到的消息(主线程调用), 并维护密钥、待发队列和心跳
		public List<Message> Poll()
		{
			List<Message> msgs = new List<Message>();
			string line;
			while (this.mRecvLines.TryDequeue(out line))
			{
				Message msg = DecodeLine(line);
				if (msg == null)
					continue;
				if (msg is SC_ExchangeSecretKey_Msg)
				{
					this.mSecret = ((SC_ExchangeSecretKey_Msg)msg).data;
				}
				else if (msg is SC_HeartBeat_Pong)
				{
					this.OnPong((SC_HeartBeat_Pong)msg);
				}
				else
				{
					MyLogger.LogNotice("[net] " + this.mName + " -> " + msg.GetType().Name);
				}
				msgs.Add(msg);
			}
			this.Flush();
			this.UpdateHeartBeat();
			return msgs;
		}

		// 一行文本 -> 消息对象, 失败返回null
		public static Message DecodeLine(string line)
		{
			// Example: "#1A-3-0=..." gives idEnd 3 and parses "1A" as hex 26; "#-..." fails the
			// idEnd check.
			int idEnd = line.IndexOf('-');
			int msgId;
			if (line.Length < 2 || line[0] != '#' || idEnd < 2 ||
				!int.TryParse(line.Substring(1, idEnd - 1), System.Globalization.NumberStyles.HexNumber, null, out msgId))
			{
				MyLogger.LogError("RecvInvalidMsgHeader: " + line);
				return null;
			}
			Message msg = MessageFactory.AllocateMessageById(msgId);
			if (msg == null)
			{
				MyLogger.LogError("RecvUnknownMsgId: " + msgId + ", " + line);
				return null;
			}
			if (!msg.DecodeFromString(line))
			{
				MyLogger.LogError("DecodeMsgFailed: " + line);
				return null;
			}
			return msg;
		}

		private void Flush()
		{
			if (this.mState != EState.Connected)
				return;
			while (this.mPendingMsgs.Count > 0)
			{
				Message msg = this.mPendingMsgs.Peek();
				// Stops at the first message still waiting for the key, so later messages, even
				// unsigned ones, stay queued behind it in order.
				if (msg.msg_id > 255 && this.mSecret == null)
					return;
				this.mPendingMsgs.Dequeue();
				this.Write(msg);
			}
		}

		private void Write(Message msg)
		{
			lock (this.mWriteLock)
			{
				msg.msg_sn = ++this.mMsgSN;
				msg.msg_sign = 0;
				msg.BuildMsgSign(this.mSecret);
				if (msg.msg_id > 5)
				{
					MyLogger.LogNotice("[net] " + msg.GetType().Name + " -> " + this.mName);
				}
				byte[] bytes = Encoding.UTF8.GetBytes(msg.EncodeToString());
				try
				{
					this.mStream.Write(bytes, 0, bytes.Length);
				}
				catch (Exception e)
				{
					MyLogger.LogError("ServerSocketWriteFailed," + this.mName + "," + e.Message);
					// Only a live connection turns Lost; a Closed state from DisConnect is kept.
					if (this.mState == EState.Connected)
						this.mState = EState.Lost;
				}
			}
		}

		private void UpdateHeartBeat()
		{
			if (!this.mHeartBeat || this.mState != EState.Connected)
				return;
			int now = Environment.TickCount;
			// E.g. after a ping at tick 1000, a Poll at 5999 sends nothing and one at 6000 sends
			// the next.
			if (this.mHeartBeatIndex != 0 && now - this.mLastPingTick < HEARTBEAT_INTERVAL_MS)
				return;
			this.mLastPingTick = now;
			CS_HeartBeat_Ping ping = new CS_HeartBeat_Ping();
			ping.heartbeat_index = ++this.mHeartBeatIndex;
			ping.tick_count = now;
			ping.last_rtt = this.mLastRtt;
			this.Write(ping);
		}

		private void OnPong(SC_HeartBeat_Pong pong)
		{
			// A pong for an older ping is left out of the RTT, since mLastPingTick now belongs to
			// the newest ping.
			if (pong.heartbeat_index == this.mHeartBeatIndex)
			{
				this.mLastRtt = Environment.TickCount - this.mLastPingTick;
			}
			if (pong.server_utc_time != 0)
			{
				GateHelper.SyncServerUTCTime(pong.server_utc_time);
			}
		}

		// 收线程: 连接, 交换密钥, 然后逐行读
		private void Run(string host, int port)
		{
			try
			{
				this.mClient.Connect(host, port);
				this.mStream = this.mClient.GetStream();
				lock (this.mWriteLock)
				{
					// DisConnect ran while connecting: keep Closed and send nothing.
					if (this.mState != EState.Connecting)
						return;
					this.mState = EState.Connected;
				}
				CS_ExchangeSecretKey_Cmd exchange = new CS_ExchangeSecretKey_Cmd();
				exchange.data = this.mClientKey;
				// Written directly, bypassing mPendingMsgs, so it is not held behind sends waiting
				// for the key.
				this.Write(exchange);
			}
			catch (Exception e)
			{
				if (this.mState == EState.Connecting)
				{
					MyLogger.LogNotice("ServerSocketConnectFailed," + this.mName + "," + host + ":" + port + "," + e.Message);
					this.mState = EState.Failed;
				}
				return;
			}

			try
			{
				StreamReader reader = new StreamReader(this.mStream, new UTF8Encoding(false));
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					// Blank lines are dropped here rather than logged as invalid headers by
					// DecodeLine.
					if (line.Length > 0)
						this.mRecvLines.Enqueue(line);
				}
			}
			catch (Exception)
			{
			}
			// A read error ends the loop like end of stream; only a still-Connected socket becomes
			// Lost, so a Closed one stays Closed.
			if (this.mState == EState.Connected)
			{
				this.mState = EState.Lost;
			}
		}
	}
}
