/*
 * Web browser window with a list of page tabs. Each SetProperty call adds a tab item for a title
 * and URL. On show, the browser opens and the first tab is clicked, which loads its page. Hiding
 * closes the browser and drops all tabs, and any application focus or pause event hides the
 * window.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICommonWebBrowserWindow : UIWindow
{
    public UILabel labelTitle;
    public UIWebBrowser webBrowser;
    public UITableSlot tableSlot;

    private string mTitle;
    private string mUrl;
    private List<UICommonWebBrowserItem> mPageList = new List<UICommonWebBrowserItem>();

    public void SetProperty(string title, string url)
    {
        // When SetProperty is called several times, the title from the latest call is shown.
        mTitle = title;
        UICommonWebBrowserItem item = tableSlot.LoadPrefab<UICommonWebBrowserItem>();
        if (item != null)
        {
            item.SetProperty(this, title, url);
            mPageList.Add(item);
        }
    }

    protected override void OnShowFinished()
    {
        base.OnShowFinished();
        labelTitle.text = mTitle;
        webBrowser.Show();
        if (mPageList.Count > 0)
        {
            mPageList[0].OnClickThis();
        }
    }

    protected override void OnHideFinished()
    {
        base.OnHideFinished();
        webBrowser.Close();
        tableSlot.Clear();
        mPageList.Clear();
    }

    void OnApplicationFocus(bool hasFocus)
    {
        Hide();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        Hide();
    }
}
