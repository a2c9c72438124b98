/*
 * Renders fog bounded by height and distance, with flowing noise, as a camera post effect that
 * also runs in edit mode. Start builds the material from "Hidden/PostFluidFog" and OnEnable
 * enables the depth texture. Update feeds every field and the camera position to the shader, and
 * OnRenderImage blits with that material. Update also passes the local player actor's position, so
 * the shader receives both the camera position and the actor position.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PostFluidFog : MonoBehaviour
{
    public float fogTop = 5f;
    public float fogBottom = -10f;
    public float fogFar = 50f;
    public float fogNear = 5f;
    public float fogIntensity = 1.2f;
    public float fogPow = 3f;
    public float fogRadius = 5f;
    public float noiseScale = 0.002f;
    public float flowSpeed = 0.3f;
    public Texture noiseTexture;
    public Color fogColor;

    Camera mCamera;
    Material mMaterial;

    void Start()
    {
        Shader shader = Shader.Find("Hidden/PostFluidFog");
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
            mMaterial.SetFloat("_FogTop", fogTop);
            mMaterial.SetFloat("_FogBottom", fogBottom);
            mMaterial.SetFloat("_FogNear", fogNear);
            mMaterial.SetFloat("_FogFar", fogFar);
            mMaterial.SetFloat("_FogIntensity", fogIntensity);
            mMaterial.SetFloat("_FogPow", fogPow);
            mMaterial.SetColor("_FogColor", fogColor);
            mMaterial.SetFloat("_FogRadius", fogRadius);
            mMaterial.SetFloat("_NoiseScale", noiseScale);
            mMaterial.SetFloat("_FlowSpeed", flowSpeed);
            mMaterial.SetVector("_CameraPos", this.transform.position);
            // The self position is sent only when both the actor manager and its self actor exist;
            // otherwise the material keeps whatever _SelfPos was last set to, or the shader
            // default.
            if (SingletonObject<ActorMgr>.Get() != null && SingletonObject<ActorMgr>.Get().selfActor != null)
            {
                mMaterial.SetVector("_SelfPos", SingletonObject<ActorMgr>.Get().selfActor.GetPos());
            }
        }
    }
}
