// Stand-in for the game servers' wire: a loopback TCP listener speaking the game's line protocol
// ("#<id hex>-<sn hex>-<sign hex>=<json>\n", the game's own message classes), with the key exchange,
// the sign check of ids above 255 and the heartbeat answered here; every other message goes to the server's handler.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NetIOLayer;

namespace GameServer
{
    public class LineServer
    {
        // One lock for all the servers' state: handlers run one at a time.
        public static readonly object StateLock = new object();

        readonly string mName;
        readonly TcpListener mListener;
        readonly Action<Session, Message> mHandle;
        readonly Action<Session> mClosed;

        public LineServer(string name, int port, Action<Session, Message> handle, Action<Session> closed)
        {
            mName = name;
            mListener = new TcpListener(IPAddress.Loopback, port);
            mHandle = handle;
            mClosed = closed;
        }

        public void Start()
        {
            mListener.Start();
            Thread thread = new Thread(Accept);
            thread.IsBackground = true;
            thread.Name = mName;
            thread.Start();
        }

        void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = mListener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Session session = new Session(mName, client);
                Thread thread = new Thread(() => Serve(session));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        void Serve(Session session)
        {
            try
            {
                StreamReader reader = new StreamReader(session.Stream, new UTF8Encoding(false));
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length == 0)
                    {
                        continue;
                    }
                    Message msg = session.Decode(line);
                    if (msg == null)
                    {
                        continue;
                    }
                    lock (StateLock)
                    {
                        if (!session.Answer(msg))
                        {
                            mHandle(session, msg);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (!session.IsClosed)
                {
                    Console.WriteLine("[" + mName + "] session error: " + e.Message);
                }
            }
            session.Close();
            lock (StateLock)
            {
                mClosed(session);
            }
        }
    }

    // One client connection: its secret, its send counter, and what the server keeps about it.
    public class Session
    {
        readonly string mServer;
        readonly TcpClient mClient;
        readonly object mWriteLock = new object();
        string mSecret;
        int mSendSN;
        volatile bool mClosed;

        public int UserId;
        public object Tag;

        public Session(string server, TcpClient client)
        {
            mServer = server;
            mClient = client;
            mClient.NoDelay = true;
            Stream = client.GetStream();
        }

        public NetworkStream Stream { get; private set; }

        public bool IsClosed
        {
            get { return mClosed; }
        }

        // A line -> a message; a bad line, an unknown id or a wrong sign is logged and gives null.
        public Message Decode(string line)
        {
            Message msg = ServerSocket.DecodeLine(line);
            if (msg == null)
            {
                return null;
            }
            if (msg.msg_id > 255)
            {
                int sign = msg.msg_sign;
                msg.BuildMsgSign(mSecret);
                if (mSecret == null || sign != msg.msg_sign)
                {
                    Console.WriteLine("[" + mServer + "] wrong sign, dropped: " + line);
                    return null;
                }
            }
            if (msg.msg_id > 5)
            {
                Console.WriteLine("[" + mServer + "] recv " + msg.GetType().Name);
            }
            return msg;
        }

        // The messages every server answers the same way: key exchange and heartbeat.
        public bool Answer(Message msg)
        {
            CS_ExchangeSecretKey_Cmd exchange = msg as CS_ExchangeSecretKey_Cmd;
            if (exchange != null)
            {
                SC_ExchangeSecretKey_Msg reply = new SC_ExchangeSecretKey_Msg();
                reply.data = ProtocolHelper.GenerateRandStr(16);
                Send(reply);
                mSecret = reply.data;
                return true;
            }
            CS_HeartBeat_Ping ping = msg as CS_HeartBeat_Ping;
            if (ping != null)
            {
                SC_HeartBeat_Pong pong = new SC_HeartBeat_Pong();
                pong.heartbeat_index = ping.heartbeat_index;
                pong.tick_count = ping.tick_count;
                pong.server_utc_time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                Send(pong);
                return true;
            }
            return false;
        }

        public void Send(Message msg)
        {
            lock (mWriteLock)
            {
                if (mClosed)
                {
                    return;
                }
                msg.msg_sn = ++mSendSN;
                msg.msg_sign = 0;
                msg.BuildMsgSign(mSecret);
                byte[] bytes = Encoding.UTF8.GetBytes(msg.EncodeToString());
                try
                {
                    Stream.Write(bytes, 0, bytes.Length);
                    if (msg.msg_id > 5)
                    {
                        Console.WriteLine("[" + mServer + "] send " + msg.GetType().Name);
                    }
                }
                catch (Exception)
                {
                    mClosed = true;
                }
            }
        }

        // Half-closes the connection: the client reads to the end and closes it.
        public void EndSending()
        {
            lock (mWriteLock)
            {
                try
                {
                    mClient.Client.Shutdown(SocketShutdown.Send);
                }
                catch (Exception)
                {
                }
            }
        }

        public void Close()
        {
            lock (mWriteLock)
            {
                mClosed = true;
                mClient.Close();
            }
        }
    }
}
