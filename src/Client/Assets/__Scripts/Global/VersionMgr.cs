/*
 * Checks the client version against a version string on the CDN. CoCheckClientVersion downloads
 * "version.yxlr" from the CDN and channel path, splits both versions on '.', and lets the first
 * differing part decide. CoCheckFromLobby runs this check and loads the "Installer" scene whenever
 * an update is needed. Once an update is detected, later checks return at once.
 */
using System;
using System.Collections;
using UnityEngine;

public class VersionMgr : SingletonObject<VersionMgr>
{
    public enum EUpdateType
    {
        None,
        Big,
    }

    string mNetVersion = "";
    EUpdateType mUpdateType = EUpdateType.None;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    public string netVersion
    {
        get
        {
            return mNetVersion;
        }
    }

    public EUpdateType updateType
    {
        get
        {
            return mUpdateType;
        }
    }

    public IEnumerator CoCheckFromLobby()
    {
        yield return StartCoroutine(CoCheckClientVersion());

        if (updateType != EUpdateType.None)
        {
            ResLoader.LoadScene("Installer");
        }
    }

    public bool IsCheckForApkUpdateEnabled()
    {
        // Both update checks are off on PC. This one also needs useApkPatch, and the web check
        // needs a non-empty appWebUrl.
        return !Util.IsPC() && Constant.clientSetting.useApkPatch;
    }

    public bool IsCheckForWebUpdateEnabled()
    {
        return !Util.IsPC() && !string.IsNullOrEmpty(Constant.clientSetting.appWebUrl);
    }

    public IEnumerator CoCheckClientVersion()
    {
        if (updateType != EUpdateType.None)
        {
            yield break;
        }

        var versionURL = string.Format("{0}{1}/", Constant.GetCDN(), Constant.GetChannelName());
        Debug.Log("versionURL=" + versionURL);
        var downloadInfo = ResDownloadMgr.Get().DownloadToMemory(versionURL, "version.yxlr");
        yield return downloadInfo.coLoader;
        // On a failed download mUpdateType stays as it was, so no update is triggered.
        if (downloadInfo.status == EResDownloadStatus.Success)
        {
            mNetVersion = downloadInfo.content.Trim();
            StringList netVersionTokenList = new StringList();
            netVersionTokenList.Parse(mNetVersion, '.');
            StringList curVersionTokenList = new StringList();
            curVersionTokenList.Parse(Util.GetVersion(), '.');
            UnityEngine.Debug.Log("NetVersion=" + mNetVersion);
            UpdateType(netVersionTokenList, curVersionTokenList);
        }
    }
    void UpdateType(StringList netVersionTokenList, StringList curVersionTokenList)
    {
        // Only parts present in both versions are compared. Example: server "1.2.5" against local
        // "1.2.3" differs at the third part, 5 > 3, giving Big. Server "1.2" against local "1.2.1"
        // matches on both compared parts and changes nothing.
        int minCount = Mathf.Min(netVersionTokenList.variables.Count, curVersionTokenList.variables.Count);
        for (int i = 0; i < minCount; i++)
        {
            int netVersionPart = netVersionTokenList.variables[i].intValue;
            int curVersionPart = curVersionTokenList.variables[i].intValue;
            if (netVersionPart != curVersionPart)
            {
                if (netVersionPart > curVersionPart)
                {
                    mUpdateType = EUpdateType.Big;
                }
                else if (curVersionPart > netVersionPart)
                {
                    // A newer local part sets None, and the break stops the comparison at that
                    // part.
                    mUpdateType = EUpdateType.None;
                }
                break;
            }
        }
    }
}
