/*
 * Runs an on-screen movement stick. A press shows the stick at full opacity at the touch point,
 * and drags move the knob within a fixed radius while storing the unit direction from the pad
 * centre. A release puts the stick back at its default spot at reduced opacity. GetDirection turns
 * the stored direction into a horizontal world vector relative to the camera. The press and drag
 * handlers share the pressed flag, the owning touch id and the current direction, so a drag only
 * counts after a press by the same touch.
 */
using UnityEngine;

public class UIBattleJoyStick : MonoBehaviour
{
    public float defaultAlpha = 0.5f;
    public float joyStickMaxRadius = 70f;
    public UISprite joyStickBG;
    public UISprite joyStick;
    public UISprite joyStickRing;
    private Vector3 mRingInitialForward = new Vector3(1, 0, 0);

    public Transform defaultPos;
    public BoxCollider joyStickCollider;

    private bool mIsPressed;
    private Vector3 mCurrentDir;
    /// <summary>
    /// -1000 means no touch owns the stick; a release resets it to this.
    /// </summary>
    private int mTouchID = -1000;

    private Vector3 mRight;
    private Vector3 mForward;

    /// <summary>
    /// Flattens the camera's right and forward onto the ground plane, then weights them by the
    /// stick's x and y. For example, a stick direction of (0.6, 0.8) gives 0.8 × flat forward + 0.6
    /// × flat right. The result is zero while the stick is not pressed.
    /// </summary>
    public Vector3 GetDirection()
    {
        Vector3 v3Dir = Vector3.zero;

        if (!mIsPressed)
            return v3Dir;

        Transform camTrans = SingletonObject<CameraCtrl>.Get().transform;

        mRight = camTrans.right;
        // Zeroing y keeps movement horizontal whatever the camera pitch.
        mRight.y = 0;
        mRight.Normalize();

        mForward = camTrans.forward;
        mForward.y = 0;
        mForward.Normalize();

        if (mCurrentDir.y != 0)
        {
            v3Dir += mForward * mCurrentDir.y;
        }

        if (mCurrentDir.x != 0)
        {
            v3Dir += mRight * mCurrentDir.x;
        }

        return v3Dir;
    }

    private void Awake()
    {
        joyStickBG.gameObject.SetActive(true); 
        joyStick.gameObject.SetActive(true);

        if (joyStickRing != null)
        {
            joyStickRing.gameObject.SetActive(false);
        }
        
        HangTheJoyStick();
    }

	void OnPress(bool pressed) 
	{
        mIsPressed = pressed;

		
		if(pressed)
		{
            // Remembering this id lets OnDrag ignore other fingers.
            mTouchID = UICamera.currentTouchID;
            mCurrentDir = Vector3.zero;
            UICamera.MouseOrTouch touch = UICamera.GetTouch(mTouchID, false);

            if (touch != null)
            {
                // Screen position becomes this object's local space, the same space the sprites'
                // localPosition uses.
                Vector3 clickedPso = gameObject.transform.InverseTransformPoint(UICamera.currentCamera.ScreenToWorldPoint(touch.pos));
                EnableJoyStick(clickedPso);
            }
		}
		else
		{
            mTouchID = -1000;

            HangTheJoyStick();
		}
	}

    void OnDrag(Vector2 delta)
    {
        if (mTouchID != UICamera.currentTouchID)
            return;

        if (!mIsPressed)
            return;

        UICamera.MouseOrTouch touch = UICamera.GetTouch(mTouchID, false);

        if (touch == null)
            return;

        Vector3 clickedPos = gameObject.transform.InverseTransformPoint(UICamera.currentCamera.ScreenToWorldPoint(touch.pos));

        Vector3 roundCenter = joyStickBG.transform.localPosition;
        Vector3 curPos = joyStick.transform.localPosition;

        // The pad centre sits at the press point, so this is the unit vector from where the finger
        // went down; a touch exactly on the centre gives zero.
        Vector3 moveDir = (clickedPos - roundCenter).normalized;
        mCurrentDir = moveDir;

        if (joyStickRing != null)
        {
            // Vector3.Angle is unsigned (0 to 180), so the sign is flipped below the x axis. For
            // example, a direction of (0, -1) gives 90, which becomes -90.
            float ringRotate = Vector3.Angle(mRingInitialForward, moveDir);

            if (moveDir.y < 0)
            {
                ringRotate = -ringRotate;
            }

            Quaternion r = Quaternion.AngleAxis(ringRotate, new Vector3(0, 0, 1));
            joyStickRing.transform.rotation = r;

            // curPos is read before this drag's clamp, so the ring appears once the knob has left
            // the centre on an earlier drag.
            if (curPos != roundCenter)
            {
                joyStickRing.gameObject.SetActive(true);
            }
            else
            {
                joyStickRing.gameObject.SetActive(false);
            }
        }

        joyStick.transform.localPosition = ClampPosInRound(roundCenter, clickedPos, joyStickMaxRadius);
    }

	private void HangTheJoyStick()
	{
		mIsPressed = false;
		joyStickBG.transform.localPosition = defaultPos.localPosition;
		joyStick.transform.localPosition = defaultPos.localPosition;
		joyStickBG.color = new Color(1,1,1,defaultAlpha);
		joyStick.color = new Color(1,1,1,defaultAlpha);

        if (joyStickRing != null)
        {
            joyStickRing.gameObject.SetActive(false);
        }
	}

	private void EnableJoyStick(Vector3 clickedPos)
	{
		mIsPressed = true;

		joyStickBG.color = new Color(1,1,1,1);
        joyStick.color = new Color(1,1,1,1);
		joyStickBG.transform.localPosition = clickedPos;
		joyStick.transform.localPosition = clickedPos; 
	}

    /// <summary>
    /// Limits the knob to the circle. With centre (0,0) and radius 70, a click at (140,0) returns
    /// (70,0), and a click at (30,40) (distance 50) is kept.
    /// </summary>
    private Vector3 ClampPosInRound(Vector3 roundCenter, Vector3 clickedPos, float maxRadius)
    {
        if ((clickedPos - roundCenter).magnitude > maxRadius)
        {
            Vector3 move = (clickedPos - roundCenter).normalized;
            return roundCenter + move * maxRadius;
        }
        else
        {
            return clickedPos;
        }
    }

	/// <summary>
	/// Checks x and y against the collider's centre and size, with edges counting as inside; z is
	/// ignored.
	/// </summary>
	private bool InPressRange(Vector3 pos)
	{
		// 用边界来判断，可能不适应各种分辨率，
		// 但是这样的流程和UICamera派发消息逻辑是一致的; 
		if (pos.x <= joyStickCollider.center.x + joyStickCollider.size.x / 2 
			&& pos.x >= joyStickCollider.center.x - joyStickCollider.size.x / 2
			&& pos.y <= joyStickCollider.center.y + joyStickCollider.size.y / 2 
			&& pos.y >= joyStickCollider.center.y - joyStickCollider.size.y / 2 
			)
		{
			return true;
		}
		
		return false;
	}

    public bool IsPressed()
    {
        return this.mIsPressed;
    }

}
