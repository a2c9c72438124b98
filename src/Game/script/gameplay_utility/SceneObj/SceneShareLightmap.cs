/*
 * Stores a scene object's mesh renderers and ambient lighting, and can make the ground scene
 * borrow the building's baked lightmap. CombineGroundLightmap pairs the LevelStartor's scene and
 * building components renderer by renderer. It feeds each building lightmap and its scale-offset
 * into the matching scene material, hides the building object and sets the static useShareLightmap
 * flag. SaveAmbientInfo copies the RenderSettings ambient values into the serialized struct, and
 * LoadAmbientInfo writes them back. Renderer lists are filled in Awake, so combining only works
 * after both components have awoken.
 */
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// 挂到场景物件上，应用烘焙的光照贴图
/// </summary>
public class SceneShareLightmap : MonoBehaviour
{
    MeshRenderer[] mRenderers;
    /// <summary>
    /// Static, so one value is shared by all instances. It is set only after a successful combine
    /// and reset to false when any instance is destroyed.
    /// </summary>
    public static bool useShareLightmap = false;

    public MeshRenderer[] rendererList
    {
        get { return mRenderers; }
    }

    void Awake()
    {
        mRenderers = GetComponentsInChildren<MeshRenderer>();
    }

    void OnDestroy()
    {
        useShareLightmap = false;
    }

    /// <summary>
    /// Serializable, so values captured by SaveAmbientInfo persist with the scene and can be
    /// restored by LoadAmbientInfo.
    /// </summary>
    [System.Serializable]
    public struct AmbientInfo
    {
        public Color ambientEquatorColor;
        public Color ambientGroundColor;
        public float ambientIntensity;
        public Color ambientLight;
        public AmbientMode ambientMode;
        public Color ambientSkyColor;
    }

    [SerializeField]
    public AmbientInfo ambientInfo;

    public void SaveAmbientInfo()
    {
        ambientInfo.ambientEquatorColor = RenderSettings.ambientEquatorColor;
        ambientInfo.ambientGroundColor = RenderSettings.ambientGroundColor;
        ambientInfo.ambientIntensity = RenderSettings.ambientIntensity;
        ambientInfo.ambientLight = RenderSettings.ambientLight;
        ambientInfo.ambientMode = RenderSettings.ambientMode;
        ambientInfo.ambientSkyColor = RenderSettings.ambientSkyColor;
    }

    public void LoadAmbientInfo()
    {
        RenderSettings.ambientEquatorColor = ambientInfo.ambientEquatorColor;
        RenderSettings.ambientGroundColor = ambientInfo.ambientGroundColor;
        RenderSettings.ambientIntensity = ambientInfo.ambientIntensity;
        RenderSettings.ambientLight = ambientInfo.ambientLight;
        RenderSettings.ambientMode = ambientInfo.ambientMode;//这种模式会影响到其他模型的自发光
        RenderSettings.ambientSkyColor = ambientInfo.ambientSkyColor;
    }

    #region SceneShareLightmap自动切换
    public static void CombineGroundLightmap()
    {
        SceneShareLightmap[] scenes = GameObject.FindObjectsOfType<SceneShareLightmap>();
        SceneShareLightmap groundScene = SingletonObject<LevelStartor>.Get().sceneLightmap;
        SceneShareLightmap groundBuilding = SingletonObject<LevelStartor>.Get().buildingLightmap;

        // Pairing is by index, so both objects must have the same number of renderers in matching
        // order. Otherwise nothing changes and the flag stays false.
        if (groundScene != null && groundBuilding != null && groundScene.rendererList.Length == groundBuilding.rendererList.Length)
        {
            for (int i = 0, count = (groundScene.rendererList.Length); i < count; i++)
            {
                CreateMeshRender(groundScene.rendererList[i], groundBuilding.rendererList[i]);
            }

            // The building object is hidden once its lightmaps live on the scene renderers.
            groundBuilding.gameObject.SetActive(false);
            useShareLightmap = true;
        }
    }

    private static void CreateMeshRender(Renderer groundSceneRender, Renderer groundBuildingRender)
    {
        GameObject groundSceneObject = groundSceneRender.gameObject;
        GameObject groundBuildingObject = groundBuildingRender.gameObject;

        // Reading material creates a per-renderer material instance, so each scene renderer gets
        // its own lightmap parameters.
        groundSceneRender.material.SetVector("_OtherLightmapST", groundBuildingRender.lightmapScaleOffset);
        // The texture and blend weight are set only when at least two lightmaps are loaded. With
        // fewer, only the scale-offset is written.
        if (LightmapSettings.lightmaps.Length >= 2)
        {
            Texture2D lightmapTex = LightmapSettings.lightmaps[groundBuildingRender.lightmapIndex].lightmapColor;
            groundSceneRender.material.SetTexture("_OtherLightmap", lightmapTex);

            groundSceneRender.material.SetFloat("_LightmapBlendWeight", 1.0f);
        }
    }
    #endregion
}
