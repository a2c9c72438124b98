// Stand-in for UnityEngine's scene lighting: Light, LightmapSettings, LightmapData and RenderSettings — values kept, nothing lit.
namespace UnityEngine
{
    /// <summary>
    /// Empty in this stub, unlike Unity's Light, which has color, intensity and range.
    /// </summary>
    public class Light : Behaviour
    {
    }

    public class LightmapData
    {
        public Texture2D lightmapColor;
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps = new LightmapData[0];
    }

    public static class RenderSettings
    {
        public static Color ambientEquatorColor;
        public static Color ambientGroundColor;
        public static float ambientIntensity = 1f;
        public static Color ambientLight;
        public static Rendering.AmbientMode ambientMode = Rendering.AmbientMode.Skybox;
        public static Color ambientSkyColor;
        public static Material skybox;
    }
}
