/// <summary>
/// 服务器配配置
/// </summary>
public class ConfigServer : ConfigRowAutoParse
{
    /// <summary>
    /// Service Name
    /// </summary>
    public string name = "";
    public string host_name = "";
    public int port;
    public bool visible = false;
    public string plcy_url = "";
    public string hls_url = "";

    /// <summary>
    /// 构造空对象
    /// </summary>
    public ConfigServer()
    {
        // Resets id, host_name and port. host_name ends up null rather than the empty string set
        // by its initializer.
        this.id = 0;
        this.host_name = null;
        this.port = 0;
    }
};

public class ConfigServerList : TConfigList<ConfigServer>
{
    public ConfigServer FindServer(int id)
    {
        foreach (ConfigServer it in this.mTable)
        {
            // Hidden servers are never returned, even when the id matches.
            if (it.id == id && it.visible)
            {
                return it;
            }
        }

        return null;
    }

    public ConfigServer FindDefaultServer()
    {
        foreach (ConfigServer it in this.mTable)
        {
            // The default is the first visible server in table order, or null when none is
            // visible.
            if (it.visible)
            {
                return it;
            }
        }

        return null;
    }
};
