/*
 * Serves assets from Unity Resources folders, treating the bundle name as a folder and the asset
 * name as the file in it. Scenes and shaders keep the base defaults, so here they return null or
 * do nothing.
 */
using System.Collections.Generic;
using UnityEngine;


public class ResourceStream : BaseStream
{
    /// <summary>
    /// Resources.Load returns null when no asset of that type exists at the path, which StreamMgr
    /// reads as a miss.
    /// </summary>
    public override GameObject GetPrefab(string assetBundleName, string assetName)
    {
        return Resources.Load<GameObject>(ToFullPath(assetBundleName, assetName));
    }

    public override TextAsset GetText(string assetBundleName, string assetName)
    {
        return Resources.Load<TextAsset>(ToFullPath(assetBundleName, assetName));
    }

    public override Texture GetTexture(string assetBundleName, string assetName)
    {
        return Resources.Load<Texture>(ToFullPath(assetBundleName, assetName));
    }

    public override AudioClip GetSound(string assetBundleName, string assetName)
    {
        return Resources.Load<AudioClip>(ToFullPath(assetBundleName, assetName));
    }

    public override Material GetMaterial(string assetBundleName, string assetName)
    {
        return Resources.Load<Material>(ToFullPath(assetBundleName, assetName));
    }

    public override Font GetFont(string assetBundleName, string assetName)
    {
        return Resources.Load<Font>(ToFullPath(assetBundleName, assetName));
    }

    public override T GetAsset<T>(string assetBundleName, string assetName)
    {
        return Resources.Load<T>(ToFullPath(assetBundleName, assetName));
    }

    /// <summary>
    /// Takes every TextAsset under the Lua folder; nothing is added when none exist.
    /// </summary>
    public override void LoadLuaScripts(List<TextAsset> luaList)
    {
        var luas = Resources.LoadAll<TextAsset>("Lua");
        if (luas != null && luas.Length > 0)
        {
            luaList.AddRange(luas);
        }
    }
}
