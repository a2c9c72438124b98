/*
 * Gives the attached camera a screen-resolution temporary render target, swapping it for a fresh
 * one on each resolution change and releasing it on destroy.
 */
using UnityEngine;

public class RT : MonoBehaviour
{
    private Camera mCamera;

    public RenderTexture rt { get { return mCamera.targetTexture; } }

    void Awake()
    {
        mCamera = GetComponent<Camera>();
        OnResolutionChanged();
    }

    public void OnResolutionChanged()
    {
        if (mCamera != null)
        {
            var currentRT = mCamera.targetTexture;
            mCamera.targetTexture = RenderTexture.GetTemporary(Screen.currentResolution.width, Screen.currentResolution.height, 32, RenderTextureFormat.Default);
            // The old texture is released only after the new one is assigned, so the camera never
            // renders into a released texture.
            if (currentRT != null)
            {
                RenderTexture.ReleaseTemporary(currentRT);
            }
        }
    }

    void OnDestroy()
    {
        if (mCamera != null && mCamera.targetTexture != null)
        {
            var currentRT = mCamera.targetTexture;
            mCamera.targetTexture = null;
            RenderTexture.ReleaseTemporary(currentRT);
        }
    }
}
