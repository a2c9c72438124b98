/*
 * Boots each scene from a single per-scene singleton. Awake hooks log capture, makes sure a global
 * object exists (a fresh one for the Login domain), and adds the per-scene manager components. The
 * Start coroutine waits for config, loads the UI root, then runs the init routine chosen by
 * `domain`; each routine shows windows and loads assets. The Battle routine also loads scene and
 * building lightmaps, sets global shader values, adds the controllers and tells the network the
 * player is ready. OnDestroy clears the actor managers, saves account data outside the debug
 * domains and unhooks logging.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LevelStartor : SingletonObject<LevelStartor>
{
    /// <summary>
    /// Picks which init routine Start runs; a value with no branch in Start, such as NULL, runs no
    /// init at all.
    /// </summary>
    public enum EDomain
    {
        NULL = -1,
        Debug = 0,
        Login,
        Lobby,
        // 战斗场景
        Battle,
        DebugLogin,
        Loading,
    }

    /// <summary>
    /// Serialized, so each scene can set its own domain; the domain also decides whether
    /// SetupGlobal rebuilds the global object and whether OnDestroy saves account data.
    /// </summary>
    public EDomain domain = EDomain.Battle;

    public Transform[] transforms;
    // 光照图
    [HideInInspector]
    public SceneShareLightmap sceneLightmap;
    [HideInInspector]
    public SceneShareLightmap buildingLightmap;
    
    // 暂停
    [HideInInspector]
    public ValueDelegate<bool> isPaused = new ValueDelegate<bool>();
    public int pauseCount = 0;

    // 合并lightmap需要缓存
    public List<LightmapData> lightmapDatas = new List<LightmapData>();

    /// <summary>
    /// Order matters: the log hook comes first so messages from setup are captured, and the global
    /// object must exist before the local managers are added.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        Application.logMessageReceived += OnLogReceived;
        SetupGlobal();
        SetupLocal();
        System.GC.Collect();
    }

    private void OnEnable()
    {
        // Registered each time the component is enabled; ActorMgr only hears pause changes through
        // this callback.
        isPaused.AddCB(OnPausedChanged);
    }

    private void OnPausedChanged(bool prev, bool cur)
    {
        if (SingletonObject<ActorMgr>.Get() != null)
        {
            SingletonObject<ActorMgr>.Get().OnPaused(prev, cur);
        }
    }

    /// <summary>
    /// Time.timeScale is global across scenes, so this resets any slow motion left over from a
    /// slow-time coroutine that stopped with a previous scene.
    /// </summary>
    IEnumerator Start()
    {
        Time.timeScale = 1.0f;
        if (!SingletonObject<Config>.Get().IsLoadFinished())
        {
            // Waits for all config to load before the UI root or any domain init reads it.
            yield return StartCoroutine(SingletonObject<Config>.Get().LoadAll(null));
        }

        GameObject uiroot = ResLoader.LoadFromAll("UI", "UIRoot");
        // If the UI root fails to load, no domain init runs.
        if (uiroot != null)
        {
            Debug.Log("completed: ---------------LevelStartor:" + domain);
            if (domain == EDomain.Debug)
            {
                OnLevelDebugInit();
            }
            else if (domain == EDomain.Lobby)
            {
                OnLevelMainInit();
            }
            else if (domain == EDomain.Battle)
            {
                OnLevelBattleInit();
            }
            else if (domain == EDomain.DebugLogin)
            {
                OnLevelDebugLoginInit();
            }
            else if (domain == EDomain.Loading)
            {
                OnLevelLoadingInit();
            }
            else if (domain == EDomain.Login)
            {
                OnLevelLoginInit();
            }
        }
    }

    /// <summary>
    /// Clears the scene's actor, boss and selection managers so their state does not carry into the
    /// next scene.
    /// </summary>
    protected override void OnDestroy()
    {
        if (SingletonObject<ActorMgr>.Get() != null)
        {
            SingletonObject<ActorMgr>.Get().Clear();
        }
        if (SingletonObject<BossMgr>.Get() != null)
        {
            SingletonObject<BossMgr>.Get().Clear();
        }
        if (SingletonObject<ActorSelectionMgr>.Get() != null)
        {
            SingletonObject<ActorSelectionMgr>.Get().Clear();
        }
        // The debug domains skip the account save.
        if (domain != EDomain.Debug && domain != EDomain.DebugLogin && SingletonObject<AccountDBMgr>.Get() != null)
        {
            SingletonObject<AccountDBMgr>.Get().Save();
        }
        // The log event is static, so without removing the handler it would keep calling into this
        // destroyed object.
        Application.logMessageReceived -= OnLogReceived;
        base.OnDestroy();
    }

    /// <summary>
    /// Every message is stored in DataCenter.logList whether or not a log window is open; an open
    /// window also gets it live.
    /// </summary>
    private void OnLogReceived(string condition, string stackTrace, LogType type)
    {
        DataLog log = new DataLog();
        log.condition = condition;
        log.stackTrace = stackTrace;
        log.type = type;
        DataCenter.logList.Add(log);
       
        if (SingletonObject<UI>.Get() != null)
        {
            UILogWindow w = SingletonObject<UI>.Get().FindWindow<UILogWindow>();
            if (w != null)
            {
                w.AddLog(log);
            }
        }   
    }

    /// <summary>
    /// In the Login domain the existing global object is destroyed and recreated; other domains
    /// reuse it. The removal uses DestroyImmediate because Destroy would defer it to the end of the
    /// frame, and the following null check relies on it already being gone.
    /// </summary>
    private void SetupGlobal()
    {
        if (SingletonObject<GlobalObject>.Get() != null && domain == EDomain.Login)
        {
            DestroyImmediate(SingletonObject<GlobalObject>.Get().gameObject);
        }
        if (SingletonObject<GlobalObject>.Get() == null)
        {
            GameObject globObj = new GameObject("GlobalObject");
            globObj.AddComponent<GlobalObject>();
        }
    }

    /// <summary>
    /// The managers go on this object, so they are destroyed together with the scene.
    /// </summary>
    private void SetupLocal()
    {
        gameObject.AddComponent<PrefabCache>();
        gameObject.AddComponent<SceneObjectMgr>();
        gameObject.AddComponent<ActorNetMsgReceiverMgr>();
        gameObject.AddComponent<SceneBuildingMgr>();
        gameObject.AddComponent<SceneInstancedObjectMgr>();
        gameObject.AddComponent<GuideMgr>();
        gameObject.AddComponent<DataCenterBattleTmp>();
    }

    /// <summary>
    /// Sets the debug flags, then loads the Battle scene; because isDebugLevel is set, that scene's
    /// battle init creates the debug players.
    /// </summary>
    private void OnLevelDebugInit()
    {
        Constant.isDebugLevel = true;
        Constant.debugMode = true;
        ResLoader.LoadSceneWithLoading("Battle", 0, "测试场景", EDomain.NULL);
    }
   
    private void OnLevelDebugLoginInit()
    {
        ResLoader.LoadLogin();
    }

    private void OnLevelLoadingInit()
    {
        SingletonObject<UI>.Get().ShowWindow(EWindow.UIBattleLoadingWindow);
        SingletonObject<UI>.Get().ShowWindow(EWindow.UITouchEffectWindow);
    }

    /// <summary>
    /// Clears actor assets, data center contents and login auth data before the login window
    /// appears.
    /// </summary>
    private void OnLevelLoginInit()
    {
        SingletonObject<AssetListMgr>.Get().ClearActorAssetList();
        SingletonObject<DataCenter>.Get().Clear();
        NetIOLayer.GateHelper.SetLoginAuthData(0, "");
        SingletonObject<UI>.Get().ShowWindow(EWindow.UILoginWindow);
        SingletonObject<UI>.Get().ShowWindow(EWindow.UITouchEffectWindow);
        // The installer download prompt needs all four: a version manager, an update type other
        // than None, APK update checks enabled and a patch URL override.
        if (SingletonObject<VersionMgr>.Get() != null && SingletonObject<VersionMgr>.Get().updateType != VersionMgr.EUpdateType.None && SingletonObject<VersionMgr>.Get().IsCheckForApkUpdateEnabled() && !string.IsNullOrEmpty(Constant.OverrideApkPatchUrl))
        {
            SingletonObject<UI>.Get().ShowWindow(EWindow.UIInstallerDownloadConfirmWindow);
        }
    }

    private void OnLevelMainInit()
    {
        // Asks the server for main UI data first, then preloads the lobby slot prefabs.
        Net.Get().SendCG_PullMainUIData_Cmd();

        SingletonObject<AssetListMgr>.Get().ClearActorAssetList();
        ResLoader.LoadFromAll("Prefabs", "LobbyHeroSlot");
        ResLoader.LoadFromAll("Prefabs", "LobbyPetSlot");
        ResLoader.LoadFromAll("Prefabs", "LobbyTeamHeroSlot");
        SingletonObject<DataCenter>.Get().OnMainInited();


        // Guide bits choose the entry: before the starting movie, the nickname and animation
        // windows open and the Main scene is not loaded here; if only the nickname is unset, the
        // nickname window opens; otherwise the main window opens.
        if (!Util.IsBitSetOpened(NetIOLayer.EGuidePointBit.GameStartingMovie))
        {
            SingletonObject<UI>.Get().ShowWindow(EWindow.UIMainInitialNicknameWindow);
            SingletonObject<UI>.Get().ShowWindow(EWindow.UIGameStartingAnimation);
        }
        else if (!Util.IsBitSetOpened(NetIOLayer.EGuidePointBit.InitialNickName))
        {
            SingletonObject<UI>.Get().ShowWindow(EWindow.UIMainInitialNicknameWindow);
            ResLoader.LoadFromAll("Scenes/Main", "Main");
        }
        else
        {
            SingletonObject<UI>.Get().ShowWindow(EWindow.UIMainWindow);
            ResLoader.LoadFromAll("Scenes/Main", "Main");
        }
         

        SingletonObject<UI>.Get().ShowWindow(EWindow.UITouchEffectWindow);
        SingletonObject<ChannelBase>.Get().StopRecordVideo();
    }

    private void OnLevelBattleInit()
    {
        {
            // Loads the scene prefab named by ResLoader.loadingSceneName from its own folder and
            // keeps its shared lightmap in the field.
            GameObject obj = ResLoader.LoadFromAll("Scenes/" + ResLoader.loadingSceneName, ResLoader.loadingSceneName);
            if (obj != null)
            {
                sceneLightmap = obj.GetComponentInChildren<SceneShareLightmap>();
            }
        }
        // 创建actor的资源
        SingletonObject<AssetListMgr>.Get().LoadActorAssetList();

        ConfigLevelScene cfg = SingletonObject<DataCenterLevel>.Get().mapLevelSceneInfo;
        if (cfg != null && !string.IsNullOrEmpty(cfg.building))
        {
            // This local shadows the field of the same name; the building's shared lightmap goes
            // to buildingLightmap.
            SceneLightmap sceneLightmap = ResLoader.LoadFromAll<SceneLightmap>("Building/" + cfg.building + "/", cfg.building, ResLoader.DefaultSlot());
            if (sceneLightmap != null)
            {
                sceneLightmap.CloseLight();
                buildingLightmap = sceneLightmap.GetComponentInChildren<SceneShareLightmap>();
            }
            // Runs even if the building load returned null.
            OnBuildingSceneLoaded();
        }
        SingletonObject<DataCenter>.Get().OnBattleInited();

        // Adds the camera controller only once.
        if (Camera.main != null && SingletonObject<CameraCtrl>.Get() == null)
        {
            Camera.main.gameObject.AddComponent<CameraCtrl>();
        }
        
        gameObject.AddComponent<ActorController>();
        gameObject.AddComponent<AudioListenerMgr>();

        // The level-start sound plays only at scene progress index 1.
        if (SingletonObject<DataCenterBattle>.Get().sceneProgressCurIndex == 1)
        {
            SingletonObject<SoundMgr>.Get().PlaySound("LevelStart");
        }

        SingletonObject<UI>.Get().ShowWindow<UIHeadBarWindow>();
        SingletonObject<UI>.Get().ShowWindow<UIBattleWindow>();
        SingletonObject<UI>.Get().ShowWindow<UIBattleMiniMapWindow>();
        SingletonObject<UI>.Get().ShowWindow<UIBattleLevelProgressWindow>();

        // The joystick window is shown only on mobile.
        if (Util.IsMobile())
        {
            SingletonObject<UI>.Get().ShowWindow<UIBattleJoyStickWindow>();
        }
        SingletonObject<UI>.Get().ShowWindow(EWindow.UIBattleStatusWindow);
        SingletonObject<UI>.Get().ShowWindow<UIBattleWhiteScreen>();
        SingletonObject<UI>.Get().ShowWindow<UIBattleGuideWindow>();
        SingletonObject<UI>.Get().ShowWindow(EWindow.UITouchEffectWindow);

        if (!SingletonObject<DataCenterLevel>.Get().IsGuideLevel())
        {
            SingletonObject<UI>.Get().ShowWindow(EWindow.UIBattleChatWindow);
        }

        // Sent after the battle windows are set up.
        Net.Get().SendCF_PVP_PlayerIsReady_Msg();
        if (Constant.isDebugLevel)
        {
            CreateDebugPlayers();
        }
    }

    /// <summary>
    /// Creates the local player and a debug actor, briefly selects that actor, then clears the
    /// selection after turning off auto-fight and choosing hero 1.
    /// </summary>
    private async void CreateDebugPlayers()
    {
        DebugActor.Get().CreateSelf();
        if (DebugActor.Get() != null)
        {
            Actor testA = await DebugActor.Get().CreateDebugActor();
            SingletonObject<ActorSelectionMgr>.Get().SetSelectecActor(testA);
        }
        SingletonObject<DataCenterBattle>.Get().autoFight.value = false;
        SingletonObject<DataCenterHero>.Get().SelectHero(1);
        SingletonObject<ActorSelectionMgr>.Get().SetSelectecActor(null);
        await UIInterface.ShowWindow(EWindow.UIDebugControlWindow);
        for (int i = 0; i < 0; ++i)
        {
            Actor m = await DebugActor.Get().CreateMonster();
            if (m != null)
            {
                m.SetPos(Util.RandPos(Vector3.zero, 10.0f));
            }
        }
     }

    /// <summary>
    /// Combines the buildings before setting shader globals and merging ground lightmaps.
    /// </summary>
    private void OnBuildingSceneLoaded()
    {
        SingletonObject<SceneBuildingMgr>.Get().Combine();
        SetupShader();
        SceneShareLightmap.CombineGroundLightmap();
    }

    /// <summary>
    /// Async void, so OnBuildingSceneLoaded can reach CombineGroundLightmap before the outline
    /// material has loaded.
    /// </summary>
    private async void SetupShader()
    {
        // Outline配置
        {
            Material mtl = await ResLoader.LoadMaterialAsync("Materials", "ActorOutline");
            if (mtl != null)
            {
                float width = mtl.GetFloat("_Factor");
                Color color = mtl.GetColor("_OutLineColor");
                Shader.SetGlobalFloat("_ActorOutlineWidth", width);
                Shader.SetGlobalColor("_ActorOutLineColor", color);
            }
        }
        // 获得灯光方向
        {
            // Uses the forward vector of the object tagged MainLight, or a fixed direction if
            // there is none.
            GameObject light = GameObject.FindGameObjectWithTag("MainLight");
            if (light != null)
            {
                Shader.SetGlobalVector("_MainLightDir", light.transform.forward);
            }
            else
            {
                Shader.SetGlobalVector("_MainLightDir", new Vector4(0.5f, -1.0f, 0.5f, 0.0f));
            }
        }
    }

    public void UpdateLightmap()
    {
        // Replaces all current lightmaps with the cached list.
        LightmapSettings.lightmaps = lightmapDatas.ToArray();
    }

    public void StartSlowTime(float t)
    {
        // Overlapping calls each set the time scale back to 1.0 on their own schedule, so the
        // first one to finish ends the slow motion.
        StartCoroutine(CoStartSlowTime(t));
    }

    IEnumerator CoStartSlowTime(float t)
    {
        Time.timeScale = 0.3f;
        // A realtime wait keeps the duration in real seconds; a scaled wait at 0.3 would stretch t
        // = 1 to about 3.33 s.
        yield return new WaitForSecondsRealtime(t);
        Time.timeScale = 1.0f;
    }
}
