/*
 * Places a native web view over the screen area of a UI widget. Show converts the widget's four
 * corners to screen pixels through the UI camera and passes them as margins from each screen edge.
 * It runs only once until Close clears the visible flag, and any exception is logged instead of
 * thrown.
 */
using UnityEngine;
using Jing.ULiteWebView;

public class UIWebBrowser : MonoBehaviour {

	public UIWidget contentWidget;

	public Camera uiCamera;
    
    bool mVisible = false;

    public void Show()
    {
        if (mVisible)
            return;

        if (contentWidget == null)
            return;

        try
        {
            if (SingletonObject<UI>.Get() != null)
            {
                this.uiCamera = SingletonObject<UI>.Get().uiCamera;
            }
            Vector3 leftbottom = uiCamera.WorldToScreenPoint(contentWidget.transform.TransformPoint(contentWidget.localCorners[0]));
            Vector3 lefttop = uiCamera.WorldToScreenPoint(contentWidget.transform.TransformPoint(contentWidget.localCorners[1]));
            Vector3 righttop = uiCamera.WorldToScreenPoint(contentWidget.transform.TransformPoint(contentWidget.localCorners[2]));
            Vector3 rightbottom = uiCamera.WorldToScreenPoint(contentWidget.transform.TransformPoint(contentWidget.localCorners[3]));


            // Each margin is clamped to at least 1 pixel, e.g. a bottom-left corner at screen x 0
            // still gives a left margin of 1. Top and right margins are measured back from the
            // screen height and width.
            var left = Mathf.Max((int)leftbottom.x, 1);
            var right = Mathf.Max(Screen.width - (int)rightbottom.x, 1); ;
            var top = Mathf.Max(Screen.height - (int)lefttop.y, 1);
            var bottom = Mathf.Max((int)leftbottom.y, 1);


            Debug.Log("left=" + left + ", right=" + right + ", top=" + top + ", bottom=" + bottom);

            ULiteWebView.Ins.Show(top, bottom, left, right);
            mVisible = true;
        }
        catch(System.Exception e)
        {
            Debug.LogError(e);
        }
    }

    public void LoadUrl(string url)
    {
        ULiteWebView.Ins.LoadUrl(url);
    }

	public void Close()
	{
		ULiteWebView.Ins.Close();
        mVisible = false;
	}
}
