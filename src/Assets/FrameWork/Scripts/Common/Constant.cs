/*
 * Holds game-wide constants plus a few lazily resolved static settings. The channel name and the
 * CDN base are each read once from a Resources text asset and cached, with a built-in default when
 * the asset is absent. The default APK patch URL is built from both. The clientSetting property
 * loads the client setting list through ResLoader on first use and picks the entry that matches
 * the channel name. debugMode is stored in PlayerPrefs rather than held in a field, so it persists
 * between sessions.
 */
using UnityEngine;

public class Constant
{
    public const int GUIDE_LEVEL_ID = 100;
    public const int SELECTED_SKILL_COUNT = 3;
    public const int SKILL_COUNT = 10;
    public const int EQUIP_COUNT = 6;
    public const float MONSTER_DISAPPEAR_TIME = 3;
    public const int ITEM_ID_RED_DIAMOND = 1;

    public const float AUTO_FIGHT_DIS_SCALE = 1.0f;

    public const string SOUND_出场 = "出场";
    public const string SOUND_受击 = "受击";
    public const string SOUND_攻击 = "攻击";
    public const string SOUND_复活 = "复活";
    public const string SOUND_失败 = "失败";
    public const string SOUND_胜利 = "胜利";
    public const string SOUND_警示 = "警示";
    public const string SOUND_待机 = "待机";

    public const float NET_MOVE_SENDTIMER = 0.2f;
    public const float RECONNECTION_DELAY_TIME_1s = 1f;
    public const float RECONNECTION_DELAY_TIME_5s = 5f;
    public const float RECONNECTION_DELAY_TIME_10s = 10f;

    public const float WINDOW_FADE_TIME = 0.5f;

    public const int MAGIC_CRYSTAL_ID = 0;
    public const int MAGIC_DIAMOND_ID = 1;

    public const float MSG_DURATION = 3.0f;

    public const int DIAMOND_TO_CRYSTAL_SHOP_ID = 1000;

    public const int GUIDE_SINGLE_BATTLE_ID = 101;
    public const int GUIDE_MULTI_BATTLE_ID = 106;

    public const string FileSystemName = "FileSystem.yxlr";
    public const string FileSystemMd5Name = "FileSystemMd5.yxlr";
    public const string VersionName = "version.yxlr";

    public const string ApkPatchName = "yxlr.apk";
    public const string ApkPatchVersionName = "yxlr_path_version.txt";

    public static string OverrideApkPatchUrl = "";
    public static ConfigFileVersionInfoList fileInfoList = null;

    private static string mChannelName = null;
    private static string mCDN = null;
    private static ConfigClientSettingList mClientSettingList = new ConfigClientSettingList();
    private static ConfigClientSetting mClientSetting = null;

    public static bool useAssetBundle = false;
    public static bool checkLoadFromCommand = false;

    public const string CacheDirName = "___Cache";
    public const string StarkMiniResRoot = "Assets/FrameWork/ResourcesAsset";
    public static bool isDebugLevel = false;
    public static int DeviceScreenWidth = 0;
    public static int DeviceScreenHeight = 0;
    public static float PowerIncNumberDelta = 0.1f;

    public static bool showServerPos = false;

    public static bool fullScreen = true;

    //是否开启怪物攻击
    public static bool monsterAttack = true;

    public static string GetDefaultApkPatchUrl()
    {
        // No separator is inserted between the CDN and the channel, so the CDN text needs a
        // trailing slash. With CDN "x/" and channel "debug", the result is "x/debug/yxlr.apk".
        return string.Format("{0}{1}/{2}", GetCDN(), GetChannelName(), ApkPatchName);
    }

    public static string GetChannelName()
    {
        // The cache test is emptiness, so an asset whose text is empty is loaded again on every
        // call.
        if (string.IsNullOrEmpty(mChannelName))
        {
            TextAsset asset = Resources.Load<TextAsset>("channel");
            if (asset != null)
            {
                mChannelName = asset.text;
            }
            else
            {
                // This fallback also becomes the key that clientSetting searches for.
                mChannelName = "debug";
            }
        }
        return mChannelName;
    }
    
    public static string GetCDN()
    {
        // Cached the same way as the channel name; the hard-coded default applies when no cdn
        // asset exists.
        if (string.IsNullOrEmpty(mCDN))
        {
            TextAsset asset = Resources.Load<TextAsset>("cdn");
            if (asset != null)
            {
                mCDN = asset.text;
            }
            else
            {
                mCDN = "https://cdn.example/";
            }
        }
        return mCDN;
    }

    public static void LoadClientSettingList(ConfigClientSettingList clientSettingList)
    {
        // When the asset is missing, the list is left as it was and nothing signals the failure.
        TextAsset clientSettingAsset = ResLoader.LoadText("ClientSetting", "clientsetting");
        if (clientSettingAsset != null)
        {
            clientSettingList.LoadContent("clientsetting", clientSettingAsset.text);
        }
    }

    public static ConfigClientSetting clientSetting
    {
        get
        {
            // Only a non-null result is cached. If no setting matches the channel, the load and
            // the lookup run again on each access.
            if (mClientSetting == null)
            {
                LoadClientSettingList(mClientSettingList);
                mClientSetting = mClientSettingList.FindClientSetting(GetChannelName());
            }
            return mClientSetting;
        }
    }

    public static bool debugMode
    {
        get
        {
            // An absent key reads as false, and any stored value other than 1 also reads as false.
            if (PlayerPrefs.HasKey("debugMode"))
            {
                return PlayerPrefs.GetInt("debugMode") == 1 ? true : false;
            }
            else
                return false;
        }

        set
        {
            PlayerPrefs.SetInt("debugMode", value ? 1 : 0);
        }
    }

    //是否开启怪物攻击
    public static bool isMonsterAttack
    {
        get { return true; }
    }
}
