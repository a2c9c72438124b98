/*
 * Loads Unity asset bundles from the persistent data folder and hands out prefabs, text, textures,
 * sounds, materials, fonts, generic assets and scenes from them. Each public getter first trims a
 * trailing slash from the bundle name. LoadStream then lowercases the name and returns a bundle
 * already marked as fully loaded; otherwise it loads the manifest once, loads every dependency the
 * manifest lists, and last the bundle itself. mBundles maps names without the extension to loaded
 * bundles, mStreamLoadSequence records each bundle added through AddBundle in load order, and
 * mAllDepLoadedBundles marks bundles whose dependencies have been handled. UnloadAll unloads
 * everything and clears all four collections.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;

public class AssetBundleStream : BaseStream
{
    /// <summary>
    /// Read from the bundle named StreamingAssets. It stays null if that file cannot be loaded, and
    /// LoadDependentStreams then loads no dependencies.
    /// </summary>
    AssetBundleManifest mManifest;

    //加载的所有Stream，stringkey表示stream名称不包含ext
    Dictionary<string, AssetBundle> mBundles = new Dictionary<string, AssetBundle>();
    //系统中所有已加载的包，用于快速判断包是否已经加载过
    HashSet<AssetBundle> mAllDepLoadedBundles = new HashSet<AssetBundle>();
    //包加载序列，包里可能有多个dep，需要以队列首尾判断依赖包加载状态
    List<string> mStreamLoadSequence = new List<string>();

    //保存直接从ab包load的序列
    List<string> mDirectLoadBundleList = new List<string>();

    /// <summary>
    /// Added to bundle names for file paths and manifest queries; keys in mBundles never carry it.
    /// </summary>
    public const string EXT = ".assetbundle";
    /// <summary>
    /// Returns at once after a successful load. The manifest bundle is stored in mBundles so
    /// UnloadAll unloads it with the rest, but it is not added to mStreamLoadSequence. Its file
    /// path has no extension, hence PathWithoutExt.
    /// </summary>
    void LoadManifest()
    {
        if (null != mManifest)
        {
            return;
        }
        AssetBundle bundle = AssetBundle.LoadFromFile(PathWithoutExt("StreamingAssets"));
        if (bundle != null)
        {
            mBundles["StreamingAssets"] = bundle;
            mManifest = bundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
        }
    }

    /// <summary>
    /// Unload(true) also destroys objects already loaded from each bundle, so assets handed out
    /// earlier stop being valid; after the clears, the next LoadStream reads bundles from disk
    /// again.
    /// </summary>
    public override void UnloadAll()
    {
        foreach (var kv in mBundles)
        {
            kv.Value.Unload(true);
        }
        mBundles.Clear();
        mAllDepLoadedBundles.Clear();
        mStreamLoadSequence.Clear();
        mDirectLoadBundleList.Clear();
    }

    /// <summary>
    /// Asks the manifest for all direct and indirect dependencies, strips EXT to get the map key,
    /// and loads each one not yet in mBundles; a dependency that fails to load is skipped. Example:
    /// for ui_main the query is ui_main.assetbundle, and an entry common.assetbundle becomes key
    /// common, read from persistentDataPath/common.assetbundle.
    /// </summary>
    void LoadDependentStreams(string streamName)
    {
        if (null != mManifest)
        {
            var depStreams = mManifest.GetAllDependencies(streamName + EXT);
            foreach (string stream in depStreams)
            {
                string streamWithoutExt = stream.Replace(EXT, "");
                if (!mBundles.ContainsKey(streamWithoutExt))
                {
                    AssetBundle sp = AssetBundle.LoadFromFile(Path(streamWithoutExt));
                    if (sp != null)
                    {
                        AddBundle(streamWithoutExt, sp);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns null when the file is missing or fails to load. A bundle already in mBundles but not
    /// in mAllDepLoadedBundles, such as one loaded only as another bundle's dependency, still goes
    /// through the dependency pass, so its own dependencies are loaded before it is returned.
    /// </summary>
    AssetBundle LoadStream(string streamName)
    {
        streamName = streamName.ToLower();
        AssetBundle stream = FindStream(streamName);
        if (stream != null && mAllDepLoadedBundles.Contains(stream))
        {
            return stream;
        }
        // Runs on the lowercased name, so the file on disk must have a lowercase name to be found.
        if (!IsStreamExist(streamName))
        {
            return null;
        }

        // The manifest has to be present before the dependency pass, or no dependencies are
        // loaded.
        LoadManifest();

        //本地AB包加载可能会共享dep包，需要加载包自身的同时
        //从ab包内加载Manifest以加载依赖包
        LoadDependentStreams(streamName);

        // The bundle may already be in mBundles from an earlier dependency pass; only when absent
        // is it read from disk and recorded in mDirectLoadBundleList.
        stream = FindStream(streamName);
        if (stream == null)
        {
            stream = AssetBundle.LoadFromFile(Path(streamName));
            if (stream != null)
            {
                AddBundle(streamName, stream);
                mDirectLoadBundleList.Add(streamName);
            }
        }

        if (stream != null)
        {
            // Marking it lets later calls return at the first check without another dependency
            // pass.
            mAllDepLoadedBundles.Add(stream);
        }

        return stream;
    }

    /// <summary>
    /// Every bundle entering here is also appended to mStreamLoadSequence, which
    /// PrintStreamLoadSequence and SaveCurrentLevelStreams read.
    /// </summary>
    void AddBundle(string streamName, AssetBundle stream)
    {
        mBundles[streamName] = stream;
        mStreamLoadSequence.Add(streamName);
    }

    //用于导出包加载序列以供分析包大小
    public void PrintStreamLoadSequence()
    {
        // Sizes are summed into an int and divided by this only for display; a size of 3145728
        // logs as 3.
        float MB = 1024f * 1024f;

        int totalsize = 0;
        foreach (var streamName in mStreamLoadSequence)
        {
            // Bundles with no entry in the file info list add nothing to the total, yet the logged
            // count includes every sequence entry.
            if (null != Constant.fileInfoList)
            {
                ConfigFileVersionInfo fileInfo = Constant.fileInfoList.Find(streamName + EXT);
                if (null != fileInfo)
                {
                    totalsize += fileInfo.Size;
                    Debug.Log(string.Format("name={0} size={1}", streamName, fileInfo.Size / MB));
                }
            }
        }
        Debug.Log(string.Format("totalsize={0} count={1}", totalsize / MB, mStreamLoadSequence.Count));
    }
    /// <summary>
    /// Writes the names of bundles that LoadStream read itself, not as dependencies, one per line,
    /// overwriting the file.
    /// </summary>
    public void SaveStreamDirectLoadSequence()
    {
        File.WriteAllLines("d:/StreamSequence.txt", mDirectLoadBundleList.ToArray());
    }
    /// <summary>
    /// Writes the full sequence, dependencies included, to a file named after the current domain.
    /// </summary>
    public void SaveCurrentLevelStreams()
    {
        File.WriteAllLines(string.Format("d:/StreamSequence_{0}.txt", LevelStartor.Get().domain), mStreamLoadSequence.ToArray());
    }

    /// <summary>
    /// Skips lowercasing, the existence check and the dependency pass, and marks the bundle fully
    /// loaded. It does not consult mBundles first and does not append to mStreamLoadSequence.
    /// </summary>
    public AssetBundle DirectLoad(string streamName)
    {
        streamName = streamName.Replace(EXT, "");
        AssetBundle sp = AssetBundle.LoadFromFile(Path(streamName));
        if (sp != null)
        {
            mBundles[streamName] = sp;
            mAllDepLoadedBundles.Add(sp);
            return sp;
        }
        return null;
    }

    AssetBundle FindStream(string name)
    {
        if (mBundles.ContainsKey(name))
        {
            return mBundles[name];
        }
        return null;
    }

    /// <summary>
    /// Example: ui_main maps to persistentDataPath/ui_main.assetbundle.
    /// </summary>
    public static string Path(string streamName)
    {
        return Application.persistentDataPath + "/" + streamName + EXT;
    }

    public static string PathWithoutExt(string streamName)
    {
        return Application.persistentDataPath + "/" + streamName;
    }

    public static bool IsStreamExist(string name)
    {
        return File.Exists(Path(name));
    }

    /// <summary>
    /// Loading the bundle makes its scenes available to SceneManager by name; null tells StreamMgr
    /// to try the next source.
    /// </summary>
    public override AsyncOperation LoadScene(string assetBundleName, string assetName)
    {
        CheckStreamName(ref assetBundleName);
        AssetBundle stream = LoadStream(assetBundleName);
        if (stream != null)
        {
            return SceneManager.LoadSceneAsync(assetName);
        }
        return null;
    }

    /// <summary>
    /// Synchronous form; gives no sign when the bundle is unavailable.
    /// </summary>
    public override void LoadSceneDirect(string assetBundleName, string assetName)
    {
        CheckStreamName(ref assetBundleName);
        AssetBundle stream = LoadStream(assetBundleName);
        if (stream != null)
        {
            SceneManager.LoadScene(assetName);
        }
    }

    /// <summary>
    /// Returns null both when the bundle is unavailable and when it has no GameObject of that name;
    /// the getters below follow the same pattern.
    /// </summary>
    public override GameObject GetPrefab(string assetBundleName, string assetName)
    {
        CheckStreamName(ref assetBundleName);

        var stream = LoadStream(assetBundleName);
        if (stream != null)
        {
            return stream.LoadAsset(assetName, typeof(GameObject)) as GameObject;
        }
        return null;
    }

    public override TextAsset GetText(string assetBundleName, string assetName)
    {
        CheckStreamName(ref assetBundleName);

        var stream = LoadStream(assetBundleName);
        if (stream != null)
        {
            return stream.LoadAsset(assetName, typeof(TextAsset)) as TextAsset;
        }
        return null;
    }

    public override Texture GetTexture(string assetBundleName, string assetName)
    {
        CheckStreamName(ref assetBundleName);

        var stream = LoadStream(assetBundleName);
        if (stream != null)
        {
            return stream.LoadAsset(assetName, typeof(Texture)) as Texture;
        }
        return null;
    }

    public override AudioClip GetSound(string assetBundleName, string assetName)
    {
        CheckStreamName(ref assetBundleName);

        var stream = LoadStream(assetBundleName);
        if (stream != null)
        {
            return stream.LoadAsset(assetName, typeof(AudioClip)) as AudioClip;
        }
        return null;
    }

    public override Material GetMaterial(string assetBundleName, string assetName)
    {
        CheckStreamName(ref assetBundleName);

        var stream = LoadStream(assetBundleName);
        if (stream != null)
        {
            return stream.LoadAsset(assetName, typeof(Material)) as Material;
        }
        return null;
    }

    public override Font GetFont(string assetBundleName, string assetName)
    {
        CheckStreamName(ref assetBundleName);

        var stream = LoadStream(assetBundleName);
        if (stream != null)
        {
            return stream.LoadAsset(assetName, typeof(Font)) as Font;
        }
        return null;
    }

    public override T GetAsset<T>(string assetBundleName, string assetName)
    {
        CheckStreamName(ref assetBundleName);

        var stream = LoadStream(assetBundleName);
        if (stream != null)
        {
            return stream.LoadAsset<T>(assetName);
        }
        return null;
    }

    /// <summary>
    /// Appends the TextAssets of the lua bundle to luaList in the order LoadAllAssets returns them;
    /// no dependencies are loaded for it.
    /// </summary>
    public override void LoadLuaScripts(List<TextAsset> luaList)
    {
        var stream = DirectLoad("lua");
        if (stream != null)
        {
            TextAsset[] luas = stream.LoadAllAssets<TextAsset>();
            foreach (TextAsset lua in luas)
            {
                //过滤掉mono的cs文件
                if (!lua.name.Contains(".mono"))
                {
                    luaList.Add(lua);
                }
            }
        }
    }

    /// <summary>
    /// Loading the bundle is the whole effect; no assets are taken out of it.
    /// </summary>
    public override void LoadAllShaders()
    {
        LoadStream("shaderlist");
    }
}
