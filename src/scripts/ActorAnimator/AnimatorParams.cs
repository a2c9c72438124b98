/*
 * Smooths animator parameter changes: each AnimatorParamValue eases linearly from its current
 * value to a new target over 0.08 seconds, and AnimatorParams ticks its three values together.
 */
using UnityEngine;

public class AnimatorParamValue
{
    private float mValue;
    private float mFromValue;
    private float mToValue;
    private float mCurTime;

    public float GetValue()
    {
        return mValue;
    }

    /// <summary>
    /// The blend starts from the current value, even one mid-blend, so retargeting never jumps.
    /// </summary>
    public void SetValue(float value)
    {
        mFromValue = mValue;
        mToValue = value;

        mCurTime = 0;
    }

    public void Update()
    {
        // After 0.08 s the value holds; at 60 fps a blend takes about five frames.
        if (mCurTime < 0.08f)
        {
            mCurTime += Time.deltaTime;
            mValue = Mathf.Lerp(mFromValue, mToValue, mCurTime / 0.08f);
            if (mCurTime >= 0.08f)
            {
                mValue = mToValue;
            }
        }
    }
}

public class AnimatorParams
{
    public AnimatorParamValue idleRun = new AnimatorParamValue();
    public AnimatorParamValue idleIndex = new AnimatorParamValue();
    public AnimatorParamValue battleMode = new AnimatorParamValue();

    public float runSpeed = 1.0f;

    public void Update()
    {
        idleRun.Update();
        idleIndex.Update();
        battleMode.Update();
    }
}
