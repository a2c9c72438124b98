/*
 * Places this camera node above and behind the followed actor each frame, at the configured offset
 * around a smoothed look-at point. The point may be clipped to the camera region, and the shake
 * node's values are added to both position and aim. While a follow camera slot is set, the node
 * only copies that slot's field of view and does not move.
 */
using UnityEngine;

public class CameraNodeFollowPlayer : CameraNode
{
    private Vector3 mOffset = new Vector3(0f, 12f, 7.2f);
    private Vector3 mCurOffset = Vector3.zero;

    private Vector3 mNextLookAt = Vector3.zero;
    private Vector3 mCurLookAt = Vector3.zero;
    private Vector3 mVelcity = Vector3.zero;

    public Vector3 realLookAt;
    public Vector3 realOffset;
    protected override void Awake()
    {
        base.Awake();
        mOffset = SingletonObject<Config>.Get().local_param.GetParamValue("CameraOffset", new UnityEngine.Vector3(0, 12, 7.2f));
        mCurOffset = mOffset;
    }

    private void Update()
    {
        if (cameraCtrl.followCameraSlot != null)
        {
            cameraCtrl.SetFov(cameraCtrl.followCameraSlot.fieldOfView);
            return;
        }
        Actor actor = cameraCtrl.followActor;
        if (actor)
        {
            mNextLookAt = actor.GetPos();
            // Smoothing is used only when the actor is within 10 units of the current look-at
            // point and its initTime is more than 3 seconds ago. Otherwise the camera snaps, for
            // example after a teleport or a fresh spawn.
            if(Util.VecDis(actor.GetPos(),mCurLookAt) < 10.0f && Time.time - actor.initTime > 3.0f){
                mCurLookAt = Vector3.SmoothDamp(mCurLookAt,mNextLookAt,ref mVelcity,0.3f);
            }else{
                mCurLookAt = mNextLookAt;
            }
            SetOrientation();
        }
    }

    public void SetOrientation()
    {
        Vector3 lookAt = mCurLookAt;
        if (cameraCtrl.cameraRegion != null )
        {
            lookAt = cameraCtrl.cameraRegion.Clip(mCurLookAt);
        }

        realLookAt = lookAt;
        realOffset = mCurOffset;

        // shakeOffset scales the distance from the look-at point, so 0.01 pushes the camera 1%
        // farther out.
        this.transform.position = lookAt + mCurOffset * (1 + cameraCtrl.nodeShake.shakeOffset) + cameraCtrl.nodeShake.shakeVecPos;
        this.transform.LookAt(lookAt + cameraCtrl.nodeShake.shakeVecLookAt);
    }
}
