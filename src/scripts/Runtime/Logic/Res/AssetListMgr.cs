/*
 * Tracks SceneAssetList holder objects in a list; ClearActorAssetList destroys each through
 * ResLoader.DestroyObject, so cache-tagged ones go back to PrefabCache, then empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 管理角色和场景的资产加载，角色和场景因为要第一时间显示出来，必须将全部依赖项加载完后
/// 才能实例化，否则会用到没有加载的shader
/// </summary>
public class AssetListMgr : SingletonObject<AssetListMgr>
{
    private List<SceneAssetList> mCachedActors = new List<SceneAssetList>();

    private bool mCached = false;
    public void CacheAll()
    {
    }

    public void ClearActorAssetList()
    {
        foreach (var obj in mCachedActors)
        {
            ResLoader.DestroyObject(obj.gameObject);
        }

        mCachedActors.Clear();
    }

    public void LoadActorAssetList()
    {
    }
}
