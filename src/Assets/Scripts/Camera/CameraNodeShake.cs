/*
 * Produces random shake values that the follow node adds to the camera. BeginShake starts or
 * extends a shake, unless the shake is disabled or still in cooldown. Update counts the remaining
 * time down and every 0.05 seconds picks new values. Each pick is either a scale on the camera
 * offset or one random vector shared by position and look-at. When time runs out, everything
 * returns to zero.
 */
using UnityEngine;

public class CameraNodeShake : CameraNode {
    [HideInInspector]
    public Vector3 shakeVecPos = Vector3.zero;
    [HideInInspector]
    public Vector3 shakeVecLookAt = Vector3.zero;
    [HideInInspector]
    public float shakeOffset = 0;

    bool mShakeEnable = true;

    float mShakePower = 0.2f;

    float mLastShakeTime = 0f;
    float mShakeTime = 0f;
    float mShakeFreqTime = 0f;

    bool mIsShakeOffset = false;

    ConfigWordParam mParamCD;
    /// <summary>
    /// The cooldown parameter is looked up lazily. If it is not found, the lookup is retried on the
    /// next call.
    /// </summary>
    ConfigWordParam GetParamCD(){
        if(mParamCD == null){
            mParamCD = SingletonObject<Config>.Get().local_param.FindParam("ShakeCameraCD");
        }
        return mParamCD;
    }

    public void BeginShake()
    {
        BeginShake(0.1f);
    }

    public void BeginShake(float t)
    {
        BeginShake(t, 0.2f, false);
    }

    public void BeginShake(float t, float power, bool isOffset)
    {
        if (!mShakeEnable) return;
        if(IsInCD()) return;
        // A running offset-type shake is not replaced by a positional one.
        if (mShakeTime > 0 && mIsShakeOffset && isOffset == false) return;
        mIsShakeOffset = isOffset;
        // Taking the larger of the old and new values means overlapping requests never shorten or
        // weaken a shake.
        mShakeTime = Mathf.Max(t, mShakeTime);
        mShakePower = Mathf.Max(power, mShakePower);
        // Setting this to zero makes the next Update pick fresh values immediately.
        mShakeFreqTime = 0;
        mLastShakeTime = Time.time;
    }

    public void EndShake()
    {
        mShakeTime = 0;
    }

    bool IsInCD(){
        float cd = 2.0f;
        var param = GetParamCD();
        if(param != null){
            cd = param.value.floatValue;
        }
        // For example, with the default cooldown of 2 and a shake started at time 5, calls before
        // time 7 are ignored.
        if(Time.time - mLastShakeTime < cd) return true;
        return false;
    }

    //震动的逻辑
    void Update()
    {

        if (mShakeTime > 0)
        {
            mShakeTime -= Time.deltaTime;
            if (mShakeTime <= 0)
            {
                mShakeTime = 0;
                // Power is reset so the Max in the next BeginShake starts from the requested
                // power.
                mShakePower = 0;
            }
            else
            {
                mShakeFreqTime -= Time.deltaTime;
                if (mShakeFreqTime <= 0)
                {
                    mShakeFreqTime = 0.05f;
                    if (mIsShakeOffset)
                    {
                        shakeOffset = UnityEngine.Random.Range(-1, 1) * 0.01f * mShakePower;
                    }
                    else
                    {
                        shakeVecPos = UnityEngine.Random.insideUnitSphere * mShakePower;
                        shakeVecLookAt = shakeVecPos;
                    }
                }
            }
        }
        else
        {
			shakeVecPos = Vector3.zero;
            shakeVecLookAt = Vector3.zero;
            shakeOffset = 0;
        }
    }
}
