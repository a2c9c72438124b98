/*
 * Base for asset sources: every virtual getter returns null and the other hooks do nothing, so a
 * subclass overrides only what it supports and StreamMgr reads null as a miss. The shared helpers
 * strip one trailing slash from a bundle name and join it with an asset name.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseStream
{
    public virtual void UnloadAll() { }
    /// <summary>
    /// Example: ui/ and icon give ui/icon.
    /// </summary>
    public string ToFullPath(string assetBundleName, string assetName)
    {
        CheckStreamName(ref assetBundleName);
        return assetBundleName + "/" + assetName;
    }

    protected void CheckStreamName(ref string streamName)
    {
        // Removes only one trailing slash; an empty name is left unchanged.
        if (streamName.Length > 0 && streamName[streamName.Length - 1] == '/')
        {
            streamName = streamName.Remove(streamName.Length - 1);
        }
    }

    public virtual AsyncOperation LoadScene(string assetBundleName, string assetName) { return null; }
    public virtual void LoadSceneDirect(string assetBundleName, string assetName) { }
    public virtual GameObject GetPrefab(string assetBundleName, string assetName) { return null; }
    public virtual TextAsset GetText(string assetBundleName, string assetName) { return null; }
    public virtual Texture GetTexture(string assetBundleName, string assetName) { return null; }
    public virtual AudioClip GetSound(string assetBundleName, string assetName) { return null; }
    public virtual Material GetMaterial(string assetBundleName, string assetName) { return null; }
    public virtual Font GetFont(string assetBundleName, string assetName) { return null; }
    public virtual T GetAsset<T>(string assetBundleName, string assetName) where T : Object { return null; }

    public virtual void LoadLuaScripts(List<TextAsset> luaList) { }
    public virtual void LoadAllShaders() { }
}
