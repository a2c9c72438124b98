/// <summary>
/// Holds a client build profile row (name, channel, version, CDN, platform and SDK settings) and a
/// list that finds a profile by name. The name and version fields together form the two catalog
/// names returned by the format helpers.
/// </summary>
public class ConfigClientSetting : ConfigRowAutoParse
{
    public string name = "debug";
    public string desc = "";
    public string channel = "";
    public bool isRelease;
    public bool gmCmdEnabled = true;
    public string cdn = "";

    /// <summary>
    /// Bundle ID 在 iOS 平台是 ascii 格式, 在 Android 平台是 unicode 格式，和游戏的配置进行了错位配置，所以不要根据名称来猜测它的类型和作用。
    /// </summary>
    public string bundleID = "";
    public string version = "1.0.1";
    public string productName = "";
    public string appWebUrl = "";
    public int androidVersionCode;

    public bool useApkPatch;

    public string miniGameDownloadUrl = "";
    public string miniGameBundleID = "";
    public string agent = "";
    public EPlatform device;
    public int agentID;

    public string loginPanel = "Default";

    public string sdk = "";

    public bool openPrivacyPolicy;

    /// <summary>
    /// 获得资源地址
    /// </summary>
    /// <returns></returns>
    public string GetCDN()
    {
        return this.cdn;
    }

    public string GetCatalogOverrideName()
    {
        // Example: name "debug" and version "1.0.1" give "debug_1.0.1". The catalog file name
        // below adds a "catalog_" prefix, giving "catalog_debug_1.0.1".
        return string.Format("{0}_{1}", this.name, this.version);
    }

    public string GetCatalogFileName()
    {
        return string.Format("catalog_{0}_{1}", this.name, this.version);;
    }
}

public class ConfigClientSettingList : TConfigList<ConfigClientSetting>
{
    /// <summary>
    /// 查找指定的 ClientSetting
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public ConfigClientSetting FindClientSetting(string name)
    {
        // Scans linearly with an exact, case-sensitive name match. The first matching row wins,
        // and null is returned when none match.
        foreach (ConfigClientSetting it in this.mTable)
        {
            if (it.name == name)
            {
                return it;
            }
        }

        return null;
    }
}
