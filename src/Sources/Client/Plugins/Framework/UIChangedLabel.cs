/*
 * Shows a number on a sibling UILabel and, for four seconds after a change, also shows the signed
 * difference in an increase or decrease color. Colors are written as NGUI inline color tags. For
 * that reason Awake stores the label's own color as the normal color and sets the label tint to
 * white.
 */
using UnityEngine;

public class UIChangedLabel : MonoBehaviour
{
    public  string appendStr = "";
    
    private UILabel mLabel;
    private float mChangingTime;
    private float mChangedNumber;
    private float mNumber = -1;
    private Color mNormalColor;
    private bool mInit = true;

    void Awake()
    {
        mLabel = GetComponent<UILabel>();     
        mNormalColor = mLabel.color;
        mLabel.color = Color.white;
    }

    void OnDisable()
    { 
        // After a disable, the next SetValue only shows the new value, with no difference and no
        // countdown.
        mInit = true;
    }
 
    public float value
    {
        get
        {
            return mNumber;
        }
        set
        {
            SetValue(value);
        }
    }

    public void SetValue(float n)
    {
        if(!mInit)
        {
            mChangingTime = 4;
        }        

        mInit = false;
        // The difference is taken from the previous value, which starts at -1 before any value is
        // set.
        mChangedNumber = n - mNumber;
        mNumber = n;

        SyncColor();
    }

    void Update()
    {
        if(mChangingTime > 0)
        {
            mChangingTime -= Time.deltaTime;
            SyncColor();
        }
    }

    void SyncColor()
    {
        float valueNumber = Util.FloatPrecision(mNumber, 1);
        float changedNumber = Util.FloatPrecision(mChangedNumber, 2);

        if(mChangingTime <= 0)
        {
            mLabel.text = string.Format("[{0}]{1}{2}[-]", Util.ColorToHex(mNormalColor), valueNumber, appendStr);
        }
        else
        {
            if(changedNumber > 0)
            {
                mLabel.text = string.Format("[{0}]{1}{4}[-][{2}]+{3}[-]", Util.ColorToHex(mNormalColor), valueNumber, Util.ColorToHex(SingletonObject<ColorMgr>.Get().changedLabelColorInc), changedNumber, appendStr);
            }
            else if(changedNumber < 0)
            {
                // A negative difference already carries its minus sign, so only the increase
                // format adds a plus.
                mLabel.text = string.Format("[{0}]{1}{4}[-][{2}]{3}[-]", Util.ColorToHex(mNormalColor), valueNumber, Util.ColorToHex(SingletonObject<ColorMgr>.Get().changedLabelColorDec), changedNumber, appendStr);
            }
        }
    }
}
