/*
 * List entry for one browser page. It stores a title and URL; clicking it checks its toggle and
 * loads the URL in the owning window's browser.
 */
using UnityEngine;

public class UICommonWebBrowserItem : MonoBehaviour
{
    public UILabel labelTitle;
    public UIToggle toggle;

    private UICommonWebBrowserWindow mWin;
    private string mUrl;

    public void SetProperty(UICommonWebBrowserWindow win, string title, string url)
    {
        mWin = win;
        labelTitle.text = title;
        mUrl = url;
    }

    public void OnClickThis()
    {
        toggle.value = true;
        mWin.webBrowser.LoadUrl(mUrl);
    }
}
