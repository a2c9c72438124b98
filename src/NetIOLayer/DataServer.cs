/// <summary>
/// Describes one server endpoint. Built from a server config row, it copies the id, host, port and
/// URLs, always labels the type GateServer and leaves the private IP null; the empty constructor
/// leaves port 0 and the strings null.
/// </summary>
public class DataServer {
    public string mServerType;
    public int mServerId;
    public string mHostName;
    public int    mPort = 0;
    public string mPlcyURL;
    public string mHlsURL;
	public string mPrivateIP;

		public DataServer(ConfigServer server)
		{
			this.mServerType = "GateServer";
			this.mServerId = server.id;
			this.mHostName = server.host_name;
			this.mPlcyURL = server.plcy_url;
			this.mHlsURL = server.hls_url;
			this.mPort = server.port;
			this.mPrivateIP = null;
        }

		public DataServer()
		{
		}
}
