/*
 * Sets up the persistent global object when it wakes. Init keeps it alive across scene loads,
 * creates the config, attaches the manager and data-center components, then runs LoadChannel and
 * LoadPrefabs. LoadPrefabs calls Get() on LuaGlobal, DataCenterHero, DataCenterSetting and
 * DataCenterPermission, so it runs after those components are attached. OnReceivedFromAndroid
 * takes '@'-separated messages and can replace Constant.OverrideApkPatchUrl.
 */
using UnityEngine;
using NetIOLayer;

public class GlobalObject : SingletonObject<GlobalObject>
{
    [HideInInspector]
    public bool destroyObject = false;
    /// <summary>
    /// Guards LoadPrefabs so Lua is compiled and the prefabs and settings are loaded only once,
    /// even if it is called again.
    /// </summary>
    private bool mInitFinished = false;

    protected override void Awake() {
        base.Awake();
        Init();
    }

    private void Init()
    {
        GameObject.DontDestroyOnLoad(gameObject);

        Config.Create();

        // Adds a StreamMgr only when none can already be found through Get(), so an existing
        // instance is not duplicated.
        if (StreamMgr.Get() == null)
        {
            gameObject.AddComponent<StreamMgr>();
        }

        gameObject.AddComponent<DataCenter>();
        gameObject.AddComponent<DataCenterItem>();
        gameObject.AddComponent<DataCenterPlayerInfo>();
        gameObject.AddComponent<DataCenterHero>();
        gameObject.AddComponent<DataCenterSelectedSkills>();
        gameObject.AddComponent<DataCenterShop>();
        gameObject.AddComponent<DataCenterBattle>();
        gameObject.AddComponent<DataCenterLevel>();
        gameObject.AddComponent<DataCenterEnterMapToken>();
        gameObject.AddComponent<DataCenterSetting>();
        gameObject.AddComponent<DataCenterServer>();
        gameObject.AddComponent<DataCenterPayment>();
        gameObject.AddComponent<DataCenterPost>();
        gameObject.AddComponent<DataCenterPet>();
        gameObject.AddComponent<DataCenterMail>();
        gameObject.AddComponent<DataCenterAdventureDiary>();
        gameObject.AddComponent<DataCenterSocial>();
        gameObject.AddComponent<DataCenterChatMsg>();
        gameObject.AddComponent<DataCenterTeam>();
        gameObject.AddComponent<DataCenterChannel>();
        gameObject.AddComponent<LuaGlobal>();
        gameObject.AddComponent<ActorMgr>();
        gameObject.AddComponent<BossMgr>();
        gameObject.AddComponent<ActorSelectionMgr>();
        gameObject.AddComponent<NetObject>();
        gameObject.AddComponent<KeyboardMgr>();
        gameObject.AddComponent<AccountDBMgr>();
        gameObject.AddComponent<AssetListMgr>();
        gameObject.AddComponent<ResDownloadMgr>();
        gameObject.AddComponent<AssetLoaderMgr>();
        gameObject.AddComponent<SoundMgr>();
        gameObject.AddComponent<DataCenterPermission>();
        gameObject.AddComponent<MiniGameDownloadMgr>();

        LoadChannel();
        LoadPrefabs();
    }

    void LoadChannel()
    {
        // Every channel except "bytedance" gets a ChannelStandard here, before ChannelBase.Get()
        // is queried on the next lines.
        if(Constant.clientSetting.channel != "bytedance")
        {
            gameObject.AddComponent<ChannelStandard>();
        }

        var agent = ChannelBase.Get().GetBokeAdAgent();
        // The ad agent is optional; when one exists it is initialised and then asked for the APK
        // URL, whose answer arrives later through OnReceivedFromAndroid.
        if (agent != null)
        {
            agent.InitBokeAD();
            agent.GetBokeAdsenseApkUrl();
        }
    }

    void LoadPrefabs()
    {
        if (!mInitFinished)
        {
            LuaGlobal.Get().CompileAllLua();
            
            if(Util.IsPC())
            {
                // The cursor prefab is loaded only on PC; ColorMgr is loaded on every platform.
                ResLoader.LoadFromAll("Cursor", "Cursor", this.transform);
            }
            ResLoader.LoadFromAll("ColorMgr", "ColorMgr", this.transform);

            DataCenterHero.Get().SelectHero(1);
            DataCenterSetting.Get().Load();
            DataCenterPermission.Get().Load();
            mInitFinished = true;
        }
    }

    public void OnReceivedFromAndroid(string msg)
    {
        Debug.Log("OnReceivedFromAndroid: " + msg);
        // The format is command, then arguments, joined by '@'. For example
        // "getBokeAdsenseApkUrlSuccess@<url>" splits into 2 parts.
        string[] titles = msg.Split('@');
        if (titles.Length == 0)
        {
            Debug.Log("OnReceivedFromAndroid paramCount=" + 0);
        }
        else
        {
            string cmd = titles[0];
            Debug.Log("OnReceivedFromAndroid paramCount=" + titles.Length);
            // Success is accepted only with exactly one argument. A URL that itself contains '@'
            // splits into more parts and is ignored.
            if (cmd == "getBokeAdsenseApkUrlSuccess" && titles.Length == 2)
            {
                Constant.OverrideApkPatchUrl = titles[1];
                Debug.Log("OnReceivedFromAndroid: Constant.OverrideApkPatchUrl=" + Constant.OverrideApkPatchUrl);
            }
            else if(cmd == "getBokeAdsenseApkUrlFailed")
            {
                // On failure the override falls back to the default patch URL, so a usable URL is
                // still set.
                Constant.OverrideApkPatchUrl = Constant.GetDefaultApkPatchUrl();
                Debug.Log("OnReceivedFromAndroid: Constant.OverrideApkPatchUrl=" + Constant.OverrideApkPatchUrl);
            }
        }
    }

    void OnApplicationFocus(bool focus)
    {
        if(focus)
        {
            // Regaining focus sets the time scale back to 1, so any pause or slowdown left in
            // place while unfocused is undone.
            Time.timeScale = 1;
        }
    }
}
