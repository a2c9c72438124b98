/*
 * Virtual joystick shown while a skill is aimed. It places its background at the pressed icon,
 * moves the knob to the touch point clamped to radius, and turns the knob offset into a
 * ground-plane direction rotated by the main camera's yaw. The ratio mRatio (0 to 1) and the drag
 * direction are published to DataCenterBattle on every drag. They also scale the target offsets
 * this window returns to the event sender.
 */
using UnityEngine;

public class UIBattleSkillJoyStickWindow : UIWindow
{
    public UIWidget centerWidget;
    public UIWidget bgWidget;
    public float radius;
    public UIWidget cancelWidget;

    /// <summary>
    /// Knob distance divided by radius, clamped to 0..1; only SetCtrlCenter sets it.
    /// </summary>
    private float mRatio;

    private UIBattleSkillJoyStickEventSender mSender;

    public void OnDrag()
    {
        SetCtrlCenter(CurrentLocalPoint(UICamera.currentTouch.pos));
        SingletonObject<DataCenterBattle>.Get().skillJoyStickRatio = mRatio;
        SingletonObject<DataCenterBattle>.Get().skillJoyStickVec = GetDragVec(0.1f);

        centerWidget.alpha = 1;
        bgWidget.alpha = 1;
    }

    public void OnHold(UIBattleSkillJoyStickEventSender sender)
    {
        mSender = sender;
        bgWidget.transform.position = sender.transform.position;
    }

    public void OnRelease()
    {
        centerWidget.alpha = 0.0f;
        bgWidget.alpha = 0.0f;
    }

    public Vector3 CurrentLocalPoint(Vector3 pos)
    {
        // Maps the screen position into the local space of the knob's parent, the same space that
        // SetCtrlCenter writes to localPosition.
        return centerWidget.transform.parent.InverseTransformPoint(UICamera.currentCamera.ScreenToWorldPoint(pos));
    }

    public void SetCtrlCenter(Vector3 pos)
    {
        Vector3 _pos = pos;
        float _radio = pos.magnitude;//与中心距离
        // Example with radius 100: a point 150 away puts the knob at 100 along the same direction
        // and sets mRatio to 1; a point 50 away leaves the knob there and sets mRatio to 0.5.
        if (_radio > radius)
        {
            _pos = pos.normalized * radius;
        }
        centerWidget.transform.localPosition = _pos;
        mRatio = Mathf.Clamp(_radio / radius, 0f, 1f);
    }

    public float GetX()
    {
        return centerWidget.transform.localPosition.x;
    }

    public float GetY()
    {
        return centerWidget.transform.localPosition.y;
    }

    public Vector3 GetDragVec(float innerRange)
    {
        float _horizontalInput = GetX();
        float _verticalInput = GetY();
        // Only the camera's yaw is used, so pushing the stick up maps to the camera's forward
        // direction flattened onto the XZ plane.
        Quaternion _rotQua = Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0);
        Vector3 _forward = _rotQua * Vector3.forward;
        Vector3 _right = _rotQua * Vector3.right;
        Vector3 _direction = _forward * _verticalInput + _right * _horizontalInput;
        // Dead zone example: with radius 100 and innerRange 0.2, offsets under 20 return zero;
        // anything else is normalized to unit length.
        if (_direction.magnitude < radius * innerRange)
        {
            _direction = Vector3.zero;
        }
        return _direction.normalized;
    }

    public Vector3 GetTargetAnchorPos(float radius)
    {
        // A unit direction scaled by the skill range and the knob ratio, so the offset grows
        // linearly from the centre to the edge.
        return GetDragVec(0.2f) * radius * mRatio;
    }

    public Vector3 GetTargetAnchorPosNoCenter(float radius)
    {
        return GetDragVec(0.0f) * radius * mRatio;
    }

    public Vector3 GetTargetAnchorPosFull(float radius, float innerRadius)
    {
        Vector3 vec = GetDragVec(0.0f);
        // Below innerRadius, the offset length is pinned to radius × innerRadius; for example,
        // radius 10, innerRadius 0.3 and ratio 0.1 give length 3. At or above it, the 20%
        // dead-zone version is used.
        if (mRatio < innerRadius)
        {
            return vec * radius * innerRadius;
        }
        else
        {
            return GetTargetAnchorPos(radius);
        }
    }

    private void UpdateSelfForward()
    {
        Actor actor = SingletonObject<ActorMgr>.Get().selfActor;
        if (actor != null)
        {
            // Turns the actor only when it is not casting, its motion is not running, and the
            // direction is non-zero.
            if (actor.curSkillType == EActorSkill.Null && !actor.motion.IsRunning())
            {
                Vector3 vec = GetDragVec(0.1f);
                if (vec.magnitude > 0.1f)
                {
                    actor.SetForwardDir(vec);
                }
            }
        }
    }
}
