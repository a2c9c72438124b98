/*
 * Moves the camera from a starting look point and offset toward the follow actor over mSwitchTime,
 * looking one unit above the actor. SetFocus sets the start point and duration and adjusts
 * outlines.
 */
using UnityEngine;

public class CameraNodeFocusPlayer : CameraNode
{
    Vector3 mFromLookAt;
    Vector3 mFromOffset;

    Vector3 mToLookAt;
    Vector3 mToOffset;

    float mSwitchTime;
    float mSwitchCurTime;

    void Update()
    {
        // Recomputed every frame so the end point tracks the moving actor.
        mToLookAt = cameraCtrl.followActor.GetPos() + Vector3.up;

        if (mSwitchCurTime < mSwitchTime)
        {
            mSwitchCurTime += Time.deltaTime;

            if(mSwitchCurTime >= mSwitchTime)
            {
                // Runs once, on the frame the timer reaches its end.
                cameraCtrl.followActor.nodeModel.SetAnimatorFinalShow();
            }
        }
        
        // With t 0.01 and a 0.016-second frame, w is 1 after the first frame.
        float w = Mathf.Clamp01(mSwitchCurTime / mSwitchTime);
        Vector3 lookAt = Vector3.Lerp(mFromLookAt, mToLookAt, w);
        Vector3 offset = Vector3.Lerp(mFromOffset, mToOffset, w);

        transform.position = lookAt + offset;
        transform.LookAt(lookAt);
    }

    public void SetFocus(Vector3 fromLookAt, Vector3 fromOffset, Vector3 toOffset, float t)
    {
        mFromLookAt = fromLookAt;
        mFromOffset = fromOffset;

        mToOffset = toOffset;

        mSwitchTime = t;
        mSwitchCurTime = 0;

        if (SceneSetting.Get() != null)
        {
            SceneSetting.Get().SetOutlineWidth(0.01f);
        }

        SingletonObject<ActorMgr>.Get().selfActor.nodeMtrlList.SetIsOutline(false);
    }
}
