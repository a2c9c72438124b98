/*
 * Yes/no dialog. SetProperty stores a message and two optional callbacks; each button runs its
 * callback, skipping a null one, then hides the window.
 */
using UnityEngine;

public class UIConfirmWindow : UIWindow
{
    public UILabel msgLabel;

    private System.Action mOnOK;
    private System.Action mOnCancel;

    public void SetProperty(string msg, System.Action onOK, System.Action onCancel)
    {
        msgLabel.text = msg;
        mOnOK = onOK;
        mOnCancel = onCancel;
    }

    public void OnOK()
    {
        if (mOnOK != null)
        {
            mOnOK();
        }
        Hide();
    }

    public void OnCancel()
    {
        if (mOnCancel != null)
        {
            mOnCancel();
        }
        Hide();
    }
}
