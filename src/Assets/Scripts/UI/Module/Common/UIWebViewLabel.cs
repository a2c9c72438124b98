/*
 * Builds a text row as a UILabel under itself that is allowed to grow in height. Update copies the
 * label's height to the row every frame so the table can lay it out. An optional background
 * texture can be placed behind the text.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIWebViewLabel : UIWebViewWidget
{
    private UILabel mLabel;

    /// <summary>
    /// 设置文本
    /// </summary>
    /// <param name="msg">文本内容</param>
    /// <param name="align">水平对齐方式</param>
    /// <param name="fontSize">字体大小</param>
    public async void SetLabel(string msg, NGUIText.Alignment align, int fontSize)
    {
        var go = new GameObject("Label");
        go.transform.parent = transform;
        go.transform.Reset();

        var height = mWidget.height;

        var label = go.AddComponent<UILabel>();
        label.width = mWidget.width;
        label.height = mWidget.height;
        label.text = msg;
        label.alignment = align;
        // When called from AddLabel, the row height equals fontSize, so the font size is fontSize.
        // A zero or negative fontSize falls back to the row height.
        label.fontSize = fontSize > 0 ? Mathf.Min(height, fontSize) : height;
        label.color = Color.white;
        label.trueTypeFont = await ResLoader.LoadFontAsync("UI/Fonts/fzlth", "fzlth");
        label.depth = 0;
        label.overflowMethod = UILabel.Overflow.ResizeHeight;
        label.keepCrispWhenShrunk = UILabel.Crispness.Never;
        label.Update();
        // mLabel is set only after setup, so Update starts syncing the height once the font and
        // text are in place.
        mLabel = label;
        
        mWebView.Reset();
    }

    void Update()
    {
        if (mLabel != null)
        {
            UpdateSize(mLabel.height);
        }
    }

    /// <summary>
    /// 设置背景颜色
    /// </summary>
    /// <param name="c">背景颜色</param>
    public async void SetBGColor(Color c)
    {
        var go = new GameObject("BG") {transform = {parent = transform}};
        go.transform.Reset();
        // Being the first sibling with depth -1 keeps the background behind the label. Its size is
        // fixed to the row's size at the time of the call.
        go.transform.SetAsFirstSibling();

        var bg = go.AddComponent<UITexture>();
        bg.width = mWidget.width;
        bg.height = mWidget.height;
        bg.color = c;
        bg.depth = -1;
        bg.type = UIBasicSprite.Type.Sliced;
        bg.border = new Vector4(1f, 1f, 1f, 1f);
        bg.mainTexture = await ResLoader.LoadTextureAsync("UI/", "WindowBG");
    }
}
