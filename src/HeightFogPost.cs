/*
 * Adds a height fog pass to the camera it sits on, in edit mode as well as play mode. Awake builds
 * the material from the "Custom/HeightFogPost" shader, and OnEnable asks the camera for a depth
 * texture. Each OnRenderImage copies the public fields into the shader and then blits.
 */
using UnityEngine;

[ExecuteInEditMode]
public class HeightFogPost : MonoBehaviour
{
    public float powCount = 1;
    public Color fogColor;
    private Material mMaterial;
    public float depth = 400;
    public float top = 0;

    void Awake()
    {
        Shader shader = Shader.Find("Custom/HeightFogPost");
        if (shader != null)
        {
            mMaterial = new Material(shader);
        }
        else
        {
            Debug.LogError("shader not found:HeightFogPost");
        }
    }

    void OnEnable()
    {
        Camera camera = GetComponent<Camera>();
        if (camera != null)
        {
            camera.depthTextureMode |= DepthTextureMode.Depth;
        }
    }

    void OnDisable()
    {

    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // When the shader was not found in Awake, the material stays null and the frame is copied
        // unchanged, so the image still reaches the screen.
        Material mtrl = mMaterial;
        if (mtrl != null)
        {
            mtrl.SetColor("_FogColor", fogColor);
            mtrl.SetFloat("_PowCount", powCount);
            mtrl.SetFloat("_Depth", depth);
            mtrl.SetFloat("_Top", top);
            Graphics.Blit(source, destination, mtrl);
        }
        else
        {
            Graphics.Blit(source, destination);
        }
    }
}
