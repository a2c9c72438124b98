/*
 * Click catcher that hides its window, win, when clicked; it does nothing while win is unset.
 */
using UnityEngine;

public class UIWindowClickHide : MonoBehaviour 
{
	public UIWindow win;

	void OnClick()
	{
        OnClickThis();
	}

    public void OnClickThis()
    {
        if (win != null)
        {
            win.Hide();
        }
    }
}
