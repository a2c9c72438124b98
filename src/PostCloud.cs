/*
 * Draws a noise-driven fog or cloud layer over the camera image as a post effect. Start creates
 * the material from the "Hidden/PostCloud" shader, and OnEnable turns on the camera's depth
 * texture. Update copies every public setting and the camera position into the material, and
 * OnRenderImage only blits with it. Because the values are set in Update and not at render time,
 * an edited field takes effect on the next frame that runs Update.
 */
using UnityEngine;

public class PostCloud : MonoBehaviour
{
    public float fogStart = 50f;
    public float fogEnd = 200f;
    public float fogIntensity = 1.2f;
    public float fogPow = 3f;
    public float noiseScale = 0.002f;
    public float flowSpeed = 0.3f;
    public Texture noiseTexture;
    public Color fogColor;
    public Color fogColorTop;
    public Color fogColorBottom;

    Camera mCamera;
    Material mMaterial;

    void Start()
    {
        Shader shader = Shader.Find("Hidden/PostCloud");
        if (shader != null)
        {
            mMaterial = new Material(shader);
        }
    }

    void OnEnable()
    {
        mCamera = GetComponent<Camera>();
        if (mCamera != null)
        {
            mCamera.depthTextureMode |= DepthTextureMode.Depth;
        }
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // Until Start has created the material, or when the shader is missing, the image passes
        // through unchanged.
        if (mMaterial != null)
        {
            Graphics.Blit(source, destination, mMaterial);
        }
        else
        {
            Graphics.Blit(source, destination);
        }
    }

    void Update()
    {
        if (mMaterial != null)
        {
            mMaterial.SetTexture("_NoiseTex", noiseTexture);
            mMaterial.SetFloat("_FogStart", fogStart);
            mMaterial.SetFloat("_FogEnd", fogEnd);
            mMaterial.SetFloat("_FogIntensity", fogIntensity);
            mMaterial.SetFloat("_FogPow", fogPow);
            mMaterial.SetColor("_FogColor", fogColor);
            mMaterial.SetColor("_FogColorTop", fogColorTop);
            mMaterial.SetColor("_FogColorBottom", fogColorBottom);
            mMaterial.SetFloat("_NoiseScale", noiseScale);
            mMaterial.SetFloat("_FlowSpeed", flowSpeed);
            mMaterial.SetVector("_CameraPos", this.transform.position);
        }
    }
}
