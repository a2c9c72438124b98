/*
 * Holds the current gate and fight servers and a parsed proxy list. It builds resource URLs by
 * joining a base URL from the current gate server with a path taken from the local config
 * parameters. GetURL and GetPolicyURL differ only in which base they use, and both return an empty
 * string when either part is empty.
 */
using System;
using System.Collections.Generic;
using NetIOLayer;

public class ProxyInfo
{
    public string ip;
    public int port;

    /// <summary>
    /// Expects exactly one ':', as in "host:8080". Any other number of parts is logged and returns
    /// false with ip and port unchanged. The port text goes to Int32.Parse, so it must be a whole
    /// number.
    /// </summary>
    public bool Parse(string strProxy)
    {
        string[] s = strProxy.Split(':');
        if (2 != s.Length)
        {
            MyLogger.LogError("Invalid Proxy: " + strProxy);
            return false;
        }
        this.ip = s[0];
        this.port = Int32.Parse(s[1]);

        return true;
    }
}

public class DataCenterServer : SingletonObject<DataCenterServer> 
{
    public DataServer curGateServer;            // 当前服务器
    public DataServer curFightServer;           // 游戏服务器

    public List<ProxyInfo> listProxy;           // 代理

    /// <summary>
    /// Null or empty input leaves the current list as it is. Otherwise the list is replaced, and
    /// entries that fail Parse are skipped, such as the empty one after a trailing ';'.
    /// </summary>
    public void RefreshProxyList(string proxy)
    {
        if (proxy == null || proxy.Length == 0)
            return;

        listProxy = new List<ProxyInfo>();
        string[] proxyList = proxy.Split(';');
        foreach (string strProxy in proxyList)
        {
            ProxyInfo proxyInfo = new ProxyInfo();
            if (proxyInfo.Parse(strProxy))
            {
                this.listProxy.Add(proxyInfo);
            }
        }
    }

    /// <summary>
    /// 获取HLS下的资源
    /// </summary>
    /// <param name="urlName"></param>
    /// <returns></returns>
    public string GetURL(string urlName)
    {
        // 拷贝字符串
        string HLSUrl = curGateServer.mHlsURL;
        // Reads curGateServer, so a gate server must be assigned before this is called.
        string urlContent = GetURLContent(urlName);

        if (!string.IsNullOrEmpty(HLSUrl) && !string.IsNullOrEmpty(urlContent))
            return HLSUrl + urlContent;
        else
            return string.Empty;
    }

    /// <summary>
    ///  获取Policy下的资源
    /// </summary>
    /// <param name="urlName"></param>
    /// <returns></returns>
    public string GetPolicyURL(string urlName)
    {
        string string_url = curGateServer.mPlcyURL;
        string urlContent = GetURLContent(urlName);
        if (!string.IsNullOrEmpty(string_url) && !string.IsNullOrEmpty(urlContent))
            return string_url + urlContent;
        else
            return String.Empty;
    }

    /// <summary>
    /// Finds the name among the config's local parameters and returns its content, or an empty
    /// string when no parameter matches.
    /// </summary>
    string GetURLContent(string urlName)
    {
        ConfigWordParam param = SingletonObject<Config>.Get().local_param.FindParam(urlName);
        if (param != null)
        {
            return param.value.content;
        }

        return string.Empty;
    }
}
