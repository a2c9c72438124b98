/*
 * Stores per-renderer lightmap indices and scale-offsets, lightmap textures, a NavMesh and ambient
 * settings for a scene piece. On Awake it applies them by appending its textures to the shared
 * lightmap list held by LevelStartor, offsetting its renderers' indices to match. Ambient settings
 * are copied from and back to RenderSettings only on explicit calls.
 */
using UnityEngine;
using UnityEngine.AI;

public class SceneLightmap : MonoBehaviour
{
    [System.Serializable]
    public struct RendererInfo
    {
        public Renderer renderer;
        public int lightmapIndex;
        public Vector4 lightmapOffsetScale;
    }

    [System.Serializable]
    public struct AmbientInfo
    {
        public Color ambientEquatorColor;
        public Color ambientGroundColor;
        public float ambientIntensity;
        public Color ambientLight;
        public UnityEngine.Rendering.AmbientMode ambientMode;
        public Color ambientSkyColor;
        public Material skybox;
    }

    public RendererInfo[] rendererList;
    public Texture2D[] lightmapTextures;
    public NavMeshData navMesh;

    [SerializeField]
    public AmbientInfo ambientInfo;

    void Awake()
    {
        ApplyLightmap();
    }

    public void CloseLight()
    {
        // Deactivates the GameObject of each child light, not just the Light component.
        var lights = GetComponentsInChildren<Light>();
        if (lights != null)
        {
            foreach (var light in lights)
            {
                light.gameObject.SetActive(false);
            }
        }
    }

    public void ApplyLightmap()
    {
        // The offset is read before this piece's textures are added; e.g. if two lightmaps are
        // already loaded, a stored index 0 becomes 2, matching where this piece's first texture
        // lands below.
        var lightmapDataOffset = SingletonObject<LevelStartor>.Get().lightmapDatas.Count;
        foreach (var info in rendererList)
        {
            var rendInfo = info;
            rendInfo.renderer.lightmapIndex = lightmapDataOffset + rendInfo.lightmapIndex;
            rendInfo.renderer.lightmapScaleOffset = rendInfo.lightmapOffsetScale;
            if (info.renderer.gameObject.name == "ZJLR_dibiao_001")
                Debug.Log(string.Format("index={0}, scalex={1}, scaley={2}", rendInfo.renderer.lightmapIndex, rendInfo.lightmapOffsetScale.x, rendInfo.lightmapOffsetScale.y));
        }

        // Each texture becomes a LightmapData with only its color map set.
        foreach (var tx2d in lightmapTextures)
        {
            var data = new LightmapData();
            data.lightmapColor = tx2d;
            SingletonObject<LevelStartor>.Get().lightmapDatas.Add(data);
        }

        SingletonObject<LevelStartor>.Get().UpdateLightmap();

        if(navMesh != null)
        {
            // Removes all loaded NavMesh data first, so only this piece's NavMesh is active
            // afterwards.
            NavMesh.RemoveAllNavMeshData();
            NavMesh.AddNavMeshData(navMesh);
        }
    }

    /// <summary>
    /// Captures the current RenderSettings ambient values and skybox so LoadAmbientInfo can restore
    /// them later.
    /// </summary>
    public void SaveAmbientInfo()
    {
        ambientInfo.ambientEquatorColor = RenderSettings.ambientEquatorColor;
        ambientInfo.ambientGroundColor = RenderSettings.ambientGroundColor;
        ambientInfo.ambientIntensity = RenderSettings.ambientIntensity;
        ambientInfo.ambientLight = RenderSettings.ambientLight;
        ambientInfo.ambientMode = RenderSettings.ambientMode;
        ambientInfo.ambientSkyColor = RenderSettings.ambientSkyColor;
        ambientInfo.skybox = RenderSettings.skybox;
    }

    public void LoadAmbientInfo()
    {
        RenderSettings.ambientEquatorColor = ambientInfo.ambientEquatorColor;
        RenderSettings.ambientGroundColor = ambientInfo.ambientGroundColor;
        RenderSettings.ambientIntensity = ambientInfo.ambientIntensity;
        RenderSettings.ambientLight = ambientInfo.ambientLight;
        RenderSettings.ambientMode = ambientInfo.ambientMode;
        RenderSettings.ambientSkyColor = ambientInfo.ambientSkyColor;
        RenderSettings.skybox = ambientInfo.skybox;
    }
}
