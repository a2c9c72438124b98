/*
 * Singleton that holds an ordered list of asset sources and asks them in turn, returning the first
 * non-null result. Awake places the asset bundle source first and the Resources source second, so
 * bundled content wins and Resources is the fallback. UnloadAllStreams unloads each source and
 * empties the list, after which every getter returns null. The assetBundleStream property reads
 * index 0, so it relies on Awake having run and the list not having been cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public class StreamMgr : SingletonObject<StreamMgr>
{
    List<BaseStream> mStreams = new List<BaseStream>();

    protected override void Awake()
    {
        base.Awake();

        // Order matters: index 0 must be the AssetBundleStream for the assetBundleStream property,
        // and it is queried before ResourceStream.
        mStreams.Add(new AssetBundleStream());
        mStreams.Add(new ResourceStream());
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        UnloadAllStreams();
    }

    public void UnloadAllStreams()
    {
        foreach (var stream in mStreams)
        {
            stream.UnloadAll();
        }
        // Sources are not recreated afterwards, so a second call does nothing.
        mStreams.Clear();
    }

    public AssetBundleStream assetBundleStream
    {
        get
        {
            return mStreams[0] as AssetBundleStream;
        }
    }

    /// <summary>
    /// Only this lookup logs an error on a miss. Since ResourceStream keeps the base LoadScene,
    /// only asset bundles can supply scenes.
    /// </summary>
    public AsyncOperation LoadScene(string assetBundleName, string assetName)
    {
        foreach (var stream in mStreams)
        {
            AsyncOperation sp = stream.LoadScene(assetBundleName, assetName);
            if (sp != null)
            {
                return sp;
            }
        }
        Debug.LogError(string.Format("scene not found:{0} {1}", assetBundleName, assetName));
        return null;
    }

    public GameObject GetPrefab(string assetBundleName, string assetName)
    {
        foreach (var stream in mStreams)
        {
            GameObject prefab = stream.GetPrefab(assetBundleName, assetName);
            if (prefab != null)
            {
                return prefab;
            }
        }
        return null;
    }

    public TextAsset GetText(string assetBundleName, string assetName)
    {
        foreach (var stream in mStreams)
        {
            TextAsset text = stream.GetText(assetBundleName, assetName);
            if (text != null)
            {
                return text;
            }
        }
        return null;
    }

    public Texture GetTexture(string assetBundleName, string assetName)
    {
        foreach (var stream in mStreams)
        {
            Texture texture = stream.GetTexture(assetBundleName, assetName);
            if (texture != null)
            {
                return texture;
            }
        }
        return null;
    }

    public AudioClip GetSound(string assetBundleName, string assetName)
    {
        foreach (var stream in mStreams)
        {
            AudioClip clip = stream.GetSound(assetBundleName, assetName);
            if (clip != null)
            {
                return clip;
            }
        }
        return null;
    }

    public Material GetMaterial(string assetBundleName, string assetName)
    {
        foreach (var stream in mStreams)
        {
            Material m = stream.GetMaterial(assetBundleName, assetName);
            if (m != null)
            {
                return m;
            }
        }
        return null;
    }

    public Font GetFont(string assetBundleName, string assetName)
    {
        foreach (var stream in mStreams)
        {
            Font f = stream.GetFont(assetBundleName, assetName);
            if (f != null)
            {
                return f;
            }
        }
        return null;
    }

    public T GetAsset<T>(string assetBundleName, string assetName) where T : Object
    {
        foreach (var stream in mStreams)
        {
            T asset = stream.GetAsset<T>(assetBundleName, assetName);
            if (asset != null)
            {
                return asset;
            }
        }
        return null;
    }

    /// <summary>
    /// Stops at the first source that leaves luaList non-empty, so Lua from bundles shadows
    /// Resources entirely. If luaList already has entries, only the first source is asked.
    /// </summary>
    public void LoadLuaScripts(List<TextAsset> luaList)
    {
        foreach (var stream in mStreams)
        {
            stream.LoadLuaScripts(luaList);
            if (luaList.Count > 0)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Unlike the getters, every source is asked; only AssetBundleStream does anything here.
    /// </summary>
    public void LoadAllShaders()
    {
        foreach (var stream in mStreams)
        {
            stream.LoadAllShaders();
        }
    }
}
