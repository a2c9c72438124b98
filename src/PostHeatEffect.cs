/*
 * Distorts the camera image with a heat effect whose noise texture is read from rt.rt on every
 * render, together with a fixed luminosity amount of 0.03, so rt must be assigned before the first
 * render. Enabling or disabling the component switches the camera controller's cameraHeatEffect
 * object on or off to match.
 */
using UnityEngine;

public class PostHeatEffect : MonoBehaviour
{
    [HideInInspector]
    public RT rt;
    private Material mMtrl;
    private float mLuminosityAmount = 0.03f;

    private void Awake()
    {
        mMtrl = new Material(Shader.Find("Custom/HeatEffect"));
    }

    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        mMtrl.SetFloat("_LuminosityAmount", mLuminosityAmount);
        mMtrl.SetTexture("_NoiseTex", rt.rt);
        Graphics.Blit(source, destination, mMtrl);
    }

    void OnEnable()
    {
        CameraCtrl cam = SingletonObject<CameraCtrl>.Get();
        if (cam != null && cam.cameraHeatEffect != null)
        {
            cam.cameraHeatEffect.SetActive(true);
        }
    }

    void OnDisable()
    {
        CameraCtrl cam = SingletonObject<CameraCtrl>.Get();
        if (cam != null && cam.cameraHeatEffect != null)
        {
            cam.cameraHeatEffect.SetActive(false);
        }
    }
}
