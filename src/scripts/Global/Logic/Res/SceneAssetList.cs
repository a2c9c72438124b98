using UnityEngine;

/// <summary>
/// 场景中的依赖资产，即出生时就要加载的资产
/// </summary>
public class SceneAssetList : MonoBehaviour
{
    public Object[] assetList;
}
