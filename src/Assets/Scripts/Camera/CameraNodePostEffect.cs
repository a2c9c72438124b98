/*
 * Manages the camera's post effects. Start collects the PostProcessLayer on this object and every
 * PostEffectsBase in its children into one list, which the quality setting's callback switches on
 * or off together. The class also finds or adds a blur component on the actor camera, and lazily
 * adds a PostRedBlue component whose blend weight coroutines fade in or out over about one second.
 * Only one fade coroutine is kept at a time, and mPostRedBlueBlendWeight holds the last weight
 * either fade applied.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityStandardAssets.ImageEffects;

public class CameraNodePostEffect : CameraNode {
    List<MonoBehaviour> mPostEffects = new List<MonoBehaviour>();
    WaterReflection mWaterReflection = null;

    BlurOptimized mBlurEffect;

    PostRedBlue mPostRedBlue;

    Coroutine mCoPostRedBlue;
    float mPostRedBlueBlendWeight = 0.0f;

    void Start () {
        mWaterReflection = GameObject.FindObjectOfType<WaterReflection>();
        if(mWaterReflection != null){
            Debug.LogError("WaterReflection found");
            // The water reflection is switched off only on mobile; on other platforms it is left
            // as found.
            if(Util.IsMobile())
                mWaterReflection.enabled = false;
        }

        // The list is filled once here, so effects added after Start are not switched by
        // SetPostEffect.
        var a = GetComponent<PostProcessLayer>();
            if(a != null){
                mPostEffects.Add(a);
            }
            var b = GetComponentsInChildren<PostEffectsBase>();
            if(b != null){
                foreach(var v in b){
                    mPostEffects.Add(v);
                }
            }
        // The callback registered here is removed again in OnDisable.
        SingletonObject<DataCenterSetting>.Get().enablePostEffect.AddCB(OnQualityChanged);
        if(SingletonObject<SceneSetting>.Get() != null &&
        SingletonObject<SceneSetting>.Get().haveWater){
            // In scenes with water, the scene camera is set to render a depth texture.
            cameraCtrl.cameraScene.depthTextureMode = DepthTextureMode.Depth;
        }
    }

    void OnDisable () {
        if(SingletonObject<DataCenter>.Get() != null)
            SingletonObject<DataCenterSetting>.Get().enablePostEffect.RemoveCB(OnQualityChanged);
    }

    void OnQualityChanged(bool prev,bool cur){
        SetPostEffect(cur);
    }

    public void SetPostEffect(bool f){
        foreach (var v in mPostEffects)
        {
            // Entries are checked for null because components destroyed since Start compare equal
            // to null in Unity.
            if (v != null) v.enabled = f;    
        }
    }

    /// <summary>
    /// Enabling reuses the actor camera's BlurOptimized or adds one, setting the shader and a blur
    /// size of 5 only on a new component; disabling only touches a component cached by an earlier
    /// enable.
    /// </summary>
    public void SetBlurEnabled(bool enable, bool forAll)
    {
        if (enable)
        {
            var cam = cameraCtrl.cameraActor;
            mBlurEffect = cam.gameObject.GetComponent<BlurOptimized>();
            if ( mBlurEffect == null)
            {
                mBlurEffect = cam.gameObject.AddComponent<BlurOptimized>();
                mBlurEffect.blurShader = Shader.Find("Hidden/FastBlur");
                mBlurEffect.blurSize = 5;
            }
        }
        if (mBlurEffect != null)
        {
            mBlurEffect.enabled = enable;
        }
    }

    public PostRedBlue GetPostRedBlue()
    {
        // The component is added to the camera controller's object on first use and cached
        // afterwards.
        if (mPostRedBlue == null)
        {
            mPostRedBlue = cameraCtrl.gameObject.AddComponent<PostRedBlue>();
        }
        return mPostRedBlue;
    }

    public void StartRedBlueRegion()
    {
        // Any running fade is stopped first, so two coroutines never write the weight at once.
        if (mCoPostRedBlue != null)
        {
            StopCoroutine(mCoPostRedBlue);
        }
        // The last stored weight is applied before the fade restarts from zero on its first frame.
        GetPostRedBlue().SetBlendWeight(mPostRedBlueBlendWeight);
        mCoPostRedBlue = StartCoroutine(CoStartRedBlueRegion());
    }

    IEnumerator CoStartRedBlueRegion()
    {
        this.GetPostRedBlue().enabled = true;

        float t = 1f;
        float curTime = 0f;
        // The loop runs while curTime <= 1. At 60 fps the weight rises by about 0.0167 per frame,
        // and the last frame can overshoot slightly, e.g. to 1.01.
        while (curTime <= t)
        {
            curTime += Time.deltaTime;
            mPostRedBlueBlendWeight = curTime / t;
            GetPostRedBlue().SetBlendWeight(mPostRedBlueBlendWeight);
            yield return new WaitForEndOfFrame();
        }
    }

    public void StopRedBlueRegion()
    {
        if (mCoPostRedBlue != null)
        {
            StopCoroutine(mCoPostRedBlue);
        }
        mCoPostRedBlue = StartCoroutine(CoStopRedBlueRegion());
    }

    IEnumerator CoStopRedBlueRegion()
    {
        float t = 1f;
        float curTime = 0f;
        while (curTime <= t)
        {
            curTime += Time.deltaTime;
            // This mirrors the fade-in, so on the final frame the weight can dip just below 0.
            mPostRedBlueBlendWeight = 1 - curTime / t;
            GetPostRedBlue().SetBlendWeight(mPostRedBlueBlendWeight);
            yield return new WaitForEndOfFrame();
        }
        // The component is disabled only when the fade-out completes. If StartRedBlueRegion
        // interrupts it, the component stays enabled.
        GetPostRedBlue().enabled = false;
    }
}
