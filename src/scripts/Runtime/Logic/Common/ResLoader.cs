/*
 * Static entry point for loading assets, spawning prefabs, preparing bullets and switching scenes.
 * Assets are looked up by a lower-case "stream/asset" key through StarkMini.ResLoader, or through
 * StreamMgr when Util.IsEditorAssetLoader() is true; the LoadFromAll methods load a prefab that
 * way and pass it to LoadInstance. Objects tagged "Cache" are created and destroyed through
 * PrefabCache when one exists, so instances should be freed with DestroyObject. Overloads without
 * a slot parent to the LevelStartor transform, except the generic LoadInstance<T>(prefab), which
 * passes null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;

public class ResLoader
{
    /// <summary>
    /// Set by LoadSceneWithLoading just before the BattleLoading scene is loaded; they keep the
    /// last values until the next call.
    /// </summary>
    public static string loadingSceneName = "";
    public static string loadingMsg = "";
    public static int loadingIndex = 0;
    public static LevelStartor.EDomain loadingAssetUpdateDomain = LevelStartor.EDomain.NULL;

    /// <summary>
    /// Null when no LevelStartor exists, and then new objects are created at the scene root.
    /// </summary>
    public static Transform DefaultSlot()
    {
        return SingletonObject<LevelStartor>.Get() == null ? null : SingletonObject<LevelStartor>.Get().transform;
    }

    /// <summary>
    /// 加载prefab
    /// </summary>
    public static T LoadInstance<T>(GameObject prefab, Transform par) where T : Component
    {
        if (prefab == null)
        {
            return null;
        }

        var obj = LoadInstance(prefab, par);
        return obj != null ? obj.GetComponent<T>() : null;
    }

    /// <summary>
    /// Cache-tagged prefabs go through PrefabCache when it exists; otherwise Unity instantiates
    /// under par and Reset is called on the new transform, which the cache path does not do here.
    /// </summary>
    public static GameObject LoadInstance(GameObject prefab, Transform par)
    {
        if (prefab == null)
        {
            return null;
        }

        GameObject obj;
        if (SingletonObject<PrefabCache>.Get() != null && prefab.tag == "Cache")
        {
            obj = SingletonObject<PrefabCache>.Get().Instantiate(prefab, par);
        }
        else
        {
            obj = GameObject.Instantiate(prefab, par);
            obj.transform.Reset();
        }

        return obj;
    }

    /// <summary>
    /// Only objects tagged "Cache" go back to PrefabCache when it exists; anything else is
    /// destroyed by Unity at the end of the frame.
    /// </summary>
    public static void DestroyObject(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        if (SingletonObject<PrefabCache>.Get() != null && obj.tag == "Cache")
        {
            SingletonObject<PrefabCache>.Get().DestroyObject(obj);
        }
        else
        {
            GameObject.Destroy(obj);
        }
    }

    /// <summary>
    /// Unlike the non-generic overload, this one passes a null parent rather than DefaultSlot().
    /// </summary>
    public static T LoadInstance<T>(GameObject prefab) where T : Component
    {
        return LoadInstance<T>(prefab, null);
    }

    public static GameObject LoadInstance(GameObject prefab)
    {
        return LoadInstance(prefab, DefaultSlot());
    }

    public static T LoadFromAll<T>(string streamName, string assetName) where T : Component
    {
        return LoadFromAll<T>(streamName, assetName, DefaultSlot());
    }

    public static GameObject LoadFromAll(string streamName, string assetName)
    {
        return LoadFromAll(streamName, assetName, DefaultSlot());
    }

    public static T LoadFromAll<T>(string streamName, string assetName, Transform slot) where T : Component
    {
        var prefab = LoadAssetSync<GameObject>(streamName, assetName);
        return prefab != null ? LoadInstance<T>(prefab, slot) : null;
    }

    public static GameObject LoadFromAll(string streamName, string assetName, Transform slot)
    {
        var prefab = LoadAssetSync<GameObject>(streamName, assetName);
        return prefab != null ? LoadInstance(prefab, slot) : null;
    }

    public static void LoadFromAllAsync<T>(string streamName, string assetName, Action<T> onLoadFinished)
        where T : Component
    {
        LoadFromAllAsync<T>(streamName, assetName, DefaultSlot(), onLoadFinished);
    }

    public static void LoadFromAllAsync(string streamName, string assetName, Action<GameObject> onLoadFinished)
    {
        LoadFromAllAsync(streamName, assetName, DefaultSlot(), onLoadFinished);
    }

    /// <summary>
    /// The callback runs only for a non-null result, so a failed load calls nothing back.
    /// </summary>
    public static async void LoadFromAllAsync<T>(string streamName, string assetName, 
        Transform slot, Action<T> onLoadFinished) where T : Component
    {
        var obj = await LoadFromAllAsync<T>(streamName, assetName, slot);
        if (obj != null && onLoadFinished != null)
        {
            onLoadFinished(obj);
        }
    }

    public static async void LoadFromAllAsync(string streamName, string assetName, 
        Transform slot, Action<GameObject> onLoadFinished)
    {
        var obj = await LoadFromAllAsync(streamName, assetName, slot);
        if (obj != null && onLoadFinished != null)
        {
            onLoadFinished(obj);
        }
    }

    public static async Task<T> LoadFromAllAsync<T>(string streamName, string assetName) where T : Component
    {
        return await LoadFromAllAsync<T>(streamName, assetName, DefaultSlot());
    }

    public static async Task<GameObject> LoadFromAllAsync(string streamName, string assetName)
    {
        return await LoadFromAllAsync(streamName, assetName, DefaultSlot());
    }

    public static async Task<T> LoadFromAllAsync<T>(string streamName, string assetName, Transform slot)
        where T : Component
    {
        var prefab = await LoadAssetAsync<GameObject>(streamName, assetName);
        return prefab != null ? LoadInstance<T>(prefab, slot) : null;
    }

    public static async Task<GameObject> LoadFromAllAsync(string streamName, string assetName, Transform slot)
    {
        var prefab = await LoadAssetAsync<GameObject>(streamName, assetName);
        return prefab != null ? LoadInstance(prefab, slot) : null;
    }

    public static async Task<bool> IsAssetExistsAsync(string streamName, string assetName)
    {
        return await StarkMini.ResLoader.IsAssetExistAsync(GetKey(streamName, assetName));
    }

    /// <summary>
    /// Every trailing slash on the stream name is dropped before joining, and the whole key is
    /// lower-cased: ("UI/Panels/", "Login") gives "ui/panels/login".
    /// </summary>
    public static string GetKey(string streamName, string assetName)
    {
        streamName = streamName.TrimEnd('/');
        return string.Format("{0}/{1}", streamName, assetName).ToLower();
    }

    /// <summary>
    /// In editor-loader mode the asset comes straight from StreamMgr. Otherwise a failed status or
    /// a thrown exception, which is logged, both return null, so callers only need a null check.
    /// </summary>
    public static async Task<T> LoadAssetAsync<T>(string streamName, string assetName) where T : UnityEngine.Object
    {
        if (Util.IsEditorAssetLoader())
        {
            return SingletonObject<StreamMgr>.Get().GetAsset<T>(streamName, assetName);
        }
        
        try
        {
            var key = GetKey(streamName, assetName);
            var req = StarkMini.ResLoader.LoadAssetAsync<T>(key);
            await req.Task;
            if (req.Status == AsyncOperationStatus.Succeeded)
            {
                return req.Result;
            }
            else
            {
                return null;
            }

        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
            return null;
        }
    }

    /// <summary>
    /// Returns the handle without awaiting it; the caller decides when to read its result.
    /// </summary>
    public static AsyncOperationHandle<T> PreloadAsset<T>(string streamName, string assetName) where T : UnityEngine.Object
    {
        return StarkMini.ResLoader.LoadAssetAsync<T>(GetKey(streamName, assetName));
    }

    /// <summary>
    /// The list is replaced only when at least one resource is found; zero results or an exception
    /// leave its previous contents.
    /// </summary>
    private static void LoadAssetTextList<T>(string key, List<T> list) where T : UnityEngine.Object
    {
        try
        {
            var resList = StarkMini.ResLoader.LoadResources<T>(key);
            if (resList.Count > 0)
            {
                list.Clear();
                list.AddRange(resList);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// The loaded assets are discarded and errors are only logged; callers cannot wait on this.
    /// </summary>
    public static async void PreloadAssetList(string key)
    {
        try
        {
            var req = StarkMini.ResLoader.LoadAssetsAsync<UnityEngine.Object>(key);
            await req.Task;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// Blocking counterpart of LoadAssetAsync, using the same key and the same editor-loader
    /// switch.
    /// </summary>
    private static T LoadAssetSync<T>(string streamName, string assetName) where T : UnityEngine.Object
    {
        if (Util.IsEditorAssetLoader())
        {
            return SingletonObject<StreamMgr>.Get().GetAsset<T>(streamName, assetName);
        }
        return StarkMini.ResLoader.LoadResource<T>(GetKey(streamName, assetName));
    }

    /// <summary>
    /// The editor path fills luaList through StreamMgr; otherwise resources loaded for the "lua"
    /// key replace its contents, if any are found.
    /// </summary>
    public static void LoadLuaScripts(List<TextAsset> luaList)
    {
        if (Util.IsEditorAssetLoader())
        {
            SingletonObject<StreamMgr>.Get().LoadLuaScripts(luaList);
        }
        else
        {
            LoadAssetTextList("lua", luaList);
        }
    }

    // 获取子弹对象
    public static Bullet LoadBullet(Actor user, SkillRuntimeInfo runtimeInfo,
        GameObject prefab, Vector3 pos)
    {
        // Spawned without a parent, then moved to the world position pos.
        var bullet = LoadBullet(user, runtimeInfo, prefab, null);
        if (bullet != null)
        {
            bullet.transform.position = pos;
        }

        return bullet;
    }

    /// <summary>
    /// user is only checked for null here; the prefab is spawned under slot and every Bullet in it
    /// is initialised.
    /// </summary>
    public static Bullet LoadBullet(Actor user, SkillRuntimeInfo runtimeInfo,
        GameObject prefab, Transform slot)
    {
        if (user == null)
        {
            return null;
        }

        var bullet = LoadInstance<Bullet>(prefab, slot);
        if (bullet != null)
        {
            InitBullet(bullet.gameObject, runtimeInfo);
        }

        return bullet;
    }

    public static void InitBullet(GameObject obj, SkillRuntimeInfo runtimeInfo)
    {
        if (obj == null)
        {
            return;
        }

        // GetComponentsInChildren without arguments skips inactive objects, so only active bullets
        // receive runtimeInfo, and all of them share the same instance.
        var bullets = obj.GetComponentsInChildren<Bullet>();
        if (bullets != null)
        {
            foreach (var bullet in bullets)
            {
                bullet.Init(runtimeInfo);
            }
        }
    }

    /// <summary>
    /// Returns before building anything when obj has no Bullet; otherwise one SkillRuntimeInfo for
    /// owner, with a null second argument and a zero vector, is shared by all bullets.
    /// </summary>
    public static void InitBullet(GameObject obj, Actor owner, EActorSkill skillIndex)
    {
        if (obj == null)
        {
            return;
        }

        var bullets = obj.GetComponentsInChildren<Bullet>();
        if (bullets == null || bullets.Length == 0)
        {
            return;
        }

        var runtimeInfo = new SkillRuntimeInfo();
        runtimeInfo.Init(owner, null, Vector3.zero);
        runtimeInfo.skillIndex = skillIndex;
        foreach (var bullet in bullets)
        {
            bullet.Init(runtimeInfo);
        }
    }

    public static TextAsset LoadText(string streamName, string fileName)
    {
        return LoadAssetSync<TextAsset>(streamName, fileName);
    }

    public static async Task<TextAsset> LoadTextAsync(string streamName, string fileName)
    {
        return await LoadAssetAsync<TextAsset>(streamName, fileName);
    }

    public static AsyncTextLoader LoadTextCo(string streamName, string fileName)
    {
        return new AsyncTextLoader(streamName, fileName);
    }

    public static async Task<Texture> LoadTextureAsync(string streamName, string fileName)
    {
        return await LoadAssetAsync<Texture>(streamName, fileName);
    }

    public static AsyncTextureLoader LoadTextureCo(string streamName, string fileName)
    {
        return new AsyncTextureLoader(streamName, fileName);
    }

    public static async Task<Material> LoadMaterialAsync(string streamName, string fileName)
    {
        return await LoadAssetAsync<Material>(streamName, fileName);
    }

    public static AsyncMaterialLoader LoadMaterialCo(string streamName, string fileName)
    {
        return new AsyncMaterialLoader(streamName, fileName);
    }
    
    public static Font LoadFont(string streamName, string fileName)
    {
        return LoadAssetSync<Font>(streamName, fileName);
    }

    public static async Task<Font> LoadFontAsync(string streamName, string fileName)
    {
        return await LoadAssetAsync<Font>(streamName, fileName);
    }

    public static AsyncFontLoader LoadFontCo(string streamName, string fileName)
    {
        return new AsyncFontLoader(streamName, fileName);
    }

    /// <summary>
    /// A user id of 0 is treated as not logged in, so the login scene loads; any other id goes to
    /// the main scene.
    /// </summary>
    public static void LoadReturn()
    {
        if (NetIOLayer.GateHelper.GetUserId() == 0)
        {
            LoadLogin();
        }
        else
        {
            LoadMain();
        }
    }

    /// <summary>
    /// Sets GlobalObject.destroyObject, then switches to Login directly, without the loading scene.
    /// </summary>
    public static void LoadLogin()
    {
        SingletonObject<GlobalObject>.Get().destroyObject = true;
        ResLoader.LoadScene("Login");
    }

    /// <summary>
    /// Goes through the loading scene with index 0, no message and the Lobby asset domain.
    /// </summary>
    public static void LoadMain()
    {
        LoadSceneWithLoading("Main", 0, "", LevelStartor.EDomain.Lobby);
    }

    /// <summary>
    /// Does nothing when the active scene already has this name, so the current scene cannot be
    /// reloaded through it.
    /// </summary>
    public static void LoadScene(string name)
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == name)
        {
            return;
        }

        UnityEngine.SceneManagement.SceneManager.LoadScene(name);
        Debug.Log("LoadScene:" + name);
    }

    /// <summary>
    /// Scenes live under the SceneStreamed/&lt;name&gt; stream: "Battle" gives the key
    /// "scenestreamed/battle/battle".
    /// </summary>
    public static AsyncOperationHandle<UnityEngine.ResourceManagement.ResourceProviders.SceneInstance> LoadSceneAsync(string name)
    {
        return StarkMini.ResLoader.LoadSceneAsync(GetKey("SceneStreamed/" + name, name));
    }

    /// <summary>
    /// The static fields are written even when BattleLoading is already active and LoadScene
    /// returns early.
    /// </summary>
    public static void LoadSceneWithLoading(string name, int index, string msg, LevelStartor.EDomain assetDomain)
    {
        loadingSceneName = name;
        loadingMsg = msg;
        loadingIndex = index;
        loadingAssetUpdateDomain = assetDomain;
        LoadScene("BattleLoading");
    }
}
