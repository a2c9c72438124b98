/*
 * Builds a vertically scrolling page out of stacked rows. Awake attaches a scroll view to the
 * panel and creates a one-column table, and each Add call creates a row under that table at the
 * panel's width. Rows resize themselves later and call Reset, which re-lays the table and the
 * scroll view. ShowPage clears all rows, then passes the view to each entry of the page's
 * contents.
 */
using UnityEngine;

/// <summary>
/// 可扩展的滚动页面容器，方便实现各种图文并茂的页面
/// </summary>
public class UIWebView : MonoBehaviour
{
    public UIPanel panel;
    private UIScrollView mScrollView;
    private UITable mTable;
    /// <summary>
    /// Read once in Awake from the panel width, and every row is created this wide, so later panel
    /// resizes do not change the width of new rows.
    /// </summary>
    private int mContentWidth;
    
    public GameObject prefabTitle;

    /// <summary>
    /// Initialization.
    /// </summary>
    void Awake()
    {
        mScrollView = panel.gameObject.AddComponent<UIScrollView>();
        mScrollView.movement = UIScrollView.Movement.Vertical;

        var table = new GameObject("Table");
        table.transform.parent = transform;
        table.transform.Reset();

        mTable = table.AddComponent<UITable>();
        // One column turns the table into a vertical list, with each added row on its own line.
        mTable.columns = 1;
        mTable.pivot = UIWidget.Pivot.Center;

        mContentWidth = (int)panel.width;
    }

    private System.Collections.Generic.List<UIWidget> mWidgetList = new System.Collections.Generic.List<UIWidget>();

    /// <summary>
    /// 添加图片
    /// </summary>
    /// <param name="url"></param>
    public void AddImage(string url)
    {
        // The row starts 1 pixel tall, and the loader grows it to the scaled image height once the
        // texture arrives.
        var loader = AddWidget<UIWebViewImageLoader>(mContentWidth, 1);
        loader.LoadImage(url);
    }

    /// <summary>
    /// 添加标题
    /// </summary>
    /// <param name="msg"></param>
    public UIWebViewTitle AddTitle(string msg)
    {
        // The title comes from a prefab instead of AddWidget, so this code adds no
        // UIDragScrollView to it, only a collider. It returns null if no instance was created.
        var title = ResLoader.LoadInstance<UIWebViewTitle>(prefabTitle, mTable.transform);
        if (title != null)
        {
            title.widget.width = mContentWidth;
            title.label.text = msg;

            var collider = title.gameObject.AddComponent<BoxCollider>();
            collider.size = new Vector3(title.widget.width, title.widget.height, 0);

            return title;
        }
        return null;
    }

    /// <summary>
    /// 添加文本
    /// </summary>
    /// <param name="msg">文本内容</param>
    /// <param name="align">水平对齐方式</param>
    /// <param name="fontSize">字体大小</param>
    /// <param name="color">字体颜色</param>
    public UIWebViewLabel AddLabel(string msg, NGUIText.Alignment align, int fontSize, string color)
    {
        // fontSize doubles as the row's starting height, and the label later resizes the row to
        // fit its text. color goes before the text and [-] closes it, so color is expected to be
        // an NGUI color tag.
        var label = AddWidget<UIWebViewLabel>(mContentWidth, fontSize);
        label.SetLabel(color + msg + "[-]", align, fontSize);

        return label;
    }

    /// <summary>
    /// 添加空白
    /// </summary>
    /// <param name="height">空白的高度</param>
    public void AddSpace(int height)
    {
        AddWidget<UIWebViewWidget>(mContentWidth, height);
    }

    /// <summary>
    /// 构建UI元素
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="width">宽度</param>
    /// <param name="height">高度</param>
    /// <returns></returns>
    T AddWidget<T>(int width, int height) where T : MonoBehaviour
    {
        var widget = new GameObject(typeof(T).Name){ transform = { parent = mTable.transform } };
        widget.transform.Reset();
        widget.AddComponent<UIDragScrollView>();

        // UIWidget is added before T so that T's Awake finds it. The collider together with
        // UIDragScrollView lets a drag that starts on this row scroll the view.
        var w = widget.AddComponent<UIWidget>();
        w.width = width;
        w.height = height;

        var col = widget.AddComponent<BoxCollider>();
        col.size = new Vector3(w.width, w.height, 0);

        return w.gameObject.AddComponent<T>();
    }

    /// <summary>
    /// 刷新，将高度重新排列
    /// </summary>
    public void Reset()
    {
        // The table must be repositioned first so the scroll view resets against the new content
        // bounds.
        mTable.Reposition();
        mScrollView.ResetPosition();
    }

    /// <summary>
    /// Shows the page.
    /// </summary>
    /// <param name="page">Page.</param>
    public void ShowPage(DataPostPage page)
    {
        // Old rows are destroyed before the new content is added.
        for (var i = 0; i < mTable.transform.childCount; i++)
        {
            ResLoader.DestroyObject(mTable.transform.GetChild(i).gameObject);
        }

        Reset();

        foreach (var o in page.contents)
        {
            o.Do(this);
        }
    }
}
