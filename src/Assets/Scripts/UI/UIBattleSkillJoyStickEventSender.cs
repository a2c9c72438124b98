/*
 * Turns press-and-drag on a skill icon into aimed skill use. A press opens the skill joystick
 * window and passes it this sender. Dragging moves the joystick and, once the drag leaves the dead
 * zone, creates a point or direction director under the local actor. It also tints the director
 * while the touch is over the cancel widget and writes the aimed point into DataCenterBattle. A
 * release casts the skill unless the touch is over cancel, then hides the joystick, destroys the
 * director and clears the modified flag.
 */
using UnityEngine;

public class UIBattleSkillJoyStickEventSender : MonoBehaviour
{
    private bool mIsPressed = false;
    private UIBattleSkillJoyStickWindow mJoyStick;
    private UIBattleSkillBarIcon mSkillIcon;
    private SkillDirector mDirector;

    void Awake()
    {
        mSkillIcon = GetComponent<UIBattleSkillBarIcon>();
    }

    public UIBattleSkillBarIcon GetSkillIcon()
    {
        return mSkillIcon;
    }

    void OnDrawGizmos()
    {
        if (mDirector != null)
        {
            // The gizmo is drawn only while a director exists, at the aimed point last stored.
            Gizmos.DrawWireSphere(SingletonObject<DataCenterBattle>.Get().skillJoyStickPoint, 0.5f);
        }
    }

    void OnDrag(Vector2 delta)
    {
        bool overCancel = IsOverCancel();

        if (mJoyStick != null)
        {
            mJoyStick.OnDrag();
            mJoyStick.cancelWidget.alpha = overCancel ? 1f : 0.5f;
            // GetDragVec returns either a unit vector or zero, so this is true only once the knob
            // is past 20% of the joystick radius. LoadDirector ignores repeat calls.
            if (mJoyStick.GetDragVec(0.2f).magnitude > 0)
            {
                this.LoadDirector();
            }

            if (mDirector != null)
            {
                mDirector.SetRed(overCancel);
                SingletonObject<DataCenterBattle>.Get().useSkillJoyStickModified = true;
                // Target = director position + drag direction × skill range × knob ratio. For
                // example, range 10 with the knob at half radius puts the point 5 units from the
                // director.
                SingletonObject<DataCenterBattle>.Get().skillJoyStickPoint = mDirector.transform.position + mJoyStick.GetTargetAnchorPos(mSkillIcon.GetSkillInfo().range);
            }
        }
    }

    void Update()
    {
        if (SingletonObject<DataCenterBattle>.Get().useSkillJoyStickModified && mJoyStick != null && mDirector != null)
        {
            // Recomputed every frame because the director is parented to the moving actor while
            // the knob may be still.
            SingletonObject<DataCenterBattle>.Get().skillJoyStickPoint = mDirector.transform.position + mJoyStick.GetTargetAnchorPos(mSkillIcon.GetSkillInfo().range);
        }
    }

    async void OnPress(bool _isPress)
    {
        // Skills without a director type skip the joystick on both press and release.
        if (mSkillIcon.GetSkillInfo().GetSkillDirectorType() == ESkillDirectorType.Null)
        {
            return;
        }

        // Cooldown blocks only a press. A release always gets through, so the joystick and
        // director are still torn down.
        if (_isPress == true && mSkillIcon.IsCooling())
        {
            return;
        }

        mIsPressed = _isPress;
        if (mIsPressed)
        {
            mJoyStick = SingletonObject<UI>.Get().ShowWindow<UIBattleSkillJoyStickWindow>();
            if (mJoyStick != null)
            {
                mJoyStick.OnHold(this);
            }
        }
        else
        {
            if (IsOverCancel() == false)
            {
                mSkillIcon.UseSkill();
            }
            if (mJoyStick != null)
            {
                mJoyStick.OnRelease();
                mJoyStick.Hide();
            }
            mJoyStick = null;
            UnloadDirector();
            SingletonObject<DataCenterBattle>.Get().useSkillJoyStickModified = false;
        }
    }

    private bool IsOverCancel()
    {
        if (UICamera.currentTouch != null)
        {
            GameObject go = UICamera.currentTouch.current;
            // The cancel area is recognised only by the name "CancelUse" on the object under the
            // current touch.
            if (go != null && go.name == "CancelUse")
            {
                return true;
            }
        }
        return false;
    }

    private void LoadDirector()
    {
        if (mDirector != null)
        {
            return;
        }

        ESkillDirectorType type = mSkillIcon.GetSkillInfo().GetSkillDirectorType();
        // Any other director type leaves mDirector null, so OnDrag never tints the director or
        // stores a point.
        if (type == ESkillDirectorType.Point)
        {
            mDirector = ResLoader.LoadFromAll<SkillDirector>("SkillDirector", "SkillDirectorPoint", SingletonObject<ActorMgr>.Get().selfActor.transform);
        }
        else if (type == ESkillDirectorType.Dir)
        {
            mDirector = ResLoader.LoadFromAll<SkillDirector>("SkillDirector", "SkillDirectorDir", SingletonObject<ActorMgr>.Get().selfActor.transform);
        }

        if (mDirector != null)
        {
            mDirector.SetProperty(mSkillIcon.GetSkillInfo());
        }
    }

    private void UnloadDirector()
    {
        if (mDirector != null)
        {
            ResLoader.DestroyObject(mDirector.gameObject);
            mDirector = null;
        }
    }

    void OnDisable()
    {
        // Destroys the director if the icon is disabled in the middle of a drag.
        this.UnloadDirector();
    }
}
