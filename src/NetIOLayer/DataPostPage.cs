/*
 * Parses an XML page element into a DataPostPage. Attributes on the element give its id, tag,
 * type, title and an optional active window, and each child element, in document order, becomes a
 * display item appended to contents. Each DataPostPageItem subclass holds the values read for one
 * element and, through Do, replays them as one call on a UIWebView, so rendering contents in list
 * order reproduces the XML layout. Elements carrying a Space attribute get an extra spacer item
 * placed before them. IsPageActive checks the window against the local clock.
 */
using NetIOLayer;
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Read from the page's Type attribute through Enum.TryParse, which accepts names or numeric
/// strings; text that matches neither sets the page to Announce, the zero value.
/// </summary>
public enum EPostType
{
	Announce,			////系统公告		√
	MonthPlan,			////月计划		√
	Trade,				////商城/促销	√
	RankGump,			////排行榜
	Tips,				////小贴士		√
	Rule,				////游戏规则		√
	Content,			////攻略资讯		√
	Function,			////进出功能按钮
	ServerList,			////跳服
	Client,				////客户端功能界面

	EnterGift,			////进游戏领取礼品
	TimeGift,			////整点礼包
	MonthGift,			////背包释放自动领取
    Function1,
    Function2,
};

public class DataPostPageItem
{
    /// <summary>
    /// The base does nothing; each subclass adds exactly one element to the web view when its Do
    /// runs.
    /// </summary>
    public virtual void Do(UIWebView webView)
    {

    }
}

public class DataPostPageItemLabel : DataPostPageItem
{
    public string content;
    public NGUIText.Alignment align;
    public int fontSize;
    public string color;
    public bool showBG;
    public Color bgColor;

    public override void Do(UIWebView webView)
    {
        base.Do(webView);
        // AddLabel may return null, and then no background is applied.
        UIWebViewLabel label = webView.AddLabel(content, align, fontSize, color);
        if (null != label && showBG)
        {
            label.SetBGColor(Color.black);
        }
    }
}
public class DataPostPageItemImage : DataPostPageItem
{
    public string url;

    public override void Do(UIWebView webView)
    {
        base.Do(webView);
        webView.AddImage(url);
    }
}

public class DataPostPageItemSpace : DataPostPageItem
{
    public int height;

    public override void Do(UIWebView webView)
    {
        base.Do(webView);
        webView.AddSpace(height);
    }
}

public class DataPostPageItemTitle : DataPostPageItem
{
    public string content;

    public override void Do(UIWebView webView)
    {
        base.Do(webView);
        webView.AddTitle(content);
    }
}

public class DataPostPage
{
    public string id;
    public EPostType type;
    public string tag;
    public string title;
    public bool haveBeginTime;
    public DateTime beginTime;
    public bool haveEndTime;
    public DateTime endTime;
    public bool isReaded = false;

    /// <summary>
    /// Both bounds are inclusive, so at exactly beginTime or endTime the page is still active. A
    /// missing bound is not checked, so a page with neither bound is always active. Times compare
    /// against local time.
    /// </summary>
    public bool IsPageActive()
    {
        DateTime now = DateTime.Now;
        if (haveBeginTime && now < beginTime)
        {
            return false;
        }
        if (haveEndTime && now > endTime)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Display items in the order they were appended. Import never clears this list, so importing
    /// twice leaves two copies of every item.
    /// </summary>
    public List<DataPostPageItem> contents = new List<DataPostPageItem>();
    public void Import(XmlElement elemPage)
    {
        // Attributes that are absent leave these fields unchanged.
        ReadXml(elemPage, "ID", ref id);
        ReadXml(elemPage, "Tag", ref tag);
        ReadXml(elemPage, "Type", ref type);
        ReadXml(elemPage, "Title", ref title);
        // The flag is set only when the attribute exists and parses, so a malformed date leaves
        // the page unbounded on that side.
        if (ReadXml(elemPage, "BeginTime", ref beginTime))
        {
            haveBeginTime = true;
        }
        if (ReadXml(elemPage, "EndTime", ref endTime))
        {
            haveEndTime = true;
        }

        // Iterates direct children only; the cast drops text and comment nodes.
        foreach (XmlNode node in elemPage)
        {
            XmlElement elem = node as XmlElement;
            if (null != elem)
            {
                AddXmlElem(elem);
            }
        }
    }

    private void AddXmlElem(XmlElement elem)
    {
        // Name matching is case-sensitive, and unknown elements are ignored. A Title child element
        // is separate from the Title attribute read in Import.
        if (elem.Name == "Image")
        {
            AddXmlImage(elem);
        }
        else if (elem.Name == "Title")
        {
            AddXmlTitle(elem);
        }
        else if (elem.Name == "Label")
        {
            AddXmlContent(elem);
        }
        else if (elem.Name == "Content")
        {
            AddXmlContent(elem);
        }
        else if (elem.Name == "Space")
        {
            AddXmlSpace(elem);
        }
    }
    private void AddXmlImage(XmlElement elem)
    {
        LoadSpace(elem);
        string url = "";
        ReadXml(elem, "Url", ref url);
        AddImage(url);
    }
    private void AddXmlContent(XmlElement elem)
    {
        // Label and Content elements share these defaults, and XML-imported labels never request a
        // background.
        AddXmlLabel(elem, NGUIText.Alignment.Left, 22, "[000000]", false);
    }
    private void AddXmlLabel(XmlElement elem, NGUIText.Alignment defAlign, int defFontSize, string defColor, bool showBG)
    {
        LoadSpace(elem);
        // Only InnerText is kept, so any markup nested inside the element is flattened to its
        // text.
        string content = elem.InnerText.Trim();
        NGUIText.Alignment align = defAlign;
        ReadXml(elem, "Align", ref align);
        int fontSize = defFontSize;
        ReadXml(elem, "FontSize", ref fontSize);
        string color = defColor;
        ReadXml(elem, "Color", ref color);
        Color bgColor = Color.black;
        if (elem.HasAttribute("BgColor"))
        {
            ReadXml(elem, "BgColor", ref bgColor);
        }
        AddLabel(content, align, fontSize, color, showBG, bgColor);
    }
    private void AddXmlTitle(XmlElement elem)
    {
        LoadSpace(elem);
        string title = elem.InnerText.Trim();
        AddTitle(title);
    }
    private void AddXmlSpace(XmlElement elem)
    {
        // A Space element adds an item even when Height is absent or 0.
        int height = 0;
        ReadXml(elem, "Height", ref height);
        AddSpace(height);
    }

    /// <summary>
    /// Example: Space="10" on an Image adds a 10-high spacer item and then the image item. A value
    /// of 0, a negative value or a missing attribute adds nothing.
    /// </summary>
    private void LoadSpace(XmlElement elem)
    {
        int space = 0;
        ReadXml(elem, "Space", ref space);
        if (space > 0)
        {
            AddSpace(space);
        }
    }

    private void ReadXml(XmlElement elem, string name, ref int v)
    {
        if (elem.HasAttribute(name))
        {
            // For a present but unparsable value, TryParse writes 0, replacing the caller's
            // default.
            int.TryParse(elem.GetAttribute(name), out v);
        }
    }
    private void ReadXml(XmlElement elem, string name, ref string v)
    {
        if (elem.HasAttribute(name))
        {
            v = elem.GetAttribute(name);
        }
    }
    private void ReadXml(XmlElement elem, string name, ref EPostType v)
    {
        if (elem.HasAttribute(name))
        {
            Enum.TryParse<EPostType>(elem.GetAttribute(name), out v);
        }
    }
    private bool ReadXml(XmlElement elem, string name, ref DateTime v)
    {
        if (elem.HasAttribute(name))
        {
            // On failure, TryParse sets v to DateTime.MinValue, and this method returns false.
            return DateTime.TryParse(elem.GetAttribute(name), out v);
        }
        return false;
    }
    private void ReadXml(XmlElement elem, string name, ref Color v)
    {
        if (elem.HasAttribute(name))
        {
            // Expects three 0–255 components; for example, "255,128,0" gives (1, about 0.502, 0)
            // with alpha 1. Any other part count leaves v unchanged, and a part that fails to
            // parse becomes 0.
            string[] vs = elem.GetAttribute(name).Split(',', ';', '-', '|');
            if (3 == vs.Length)
            {
                int.TryParse(vs[0], out var r);
                int.TryParse(vs[1], out var g);
                int.TryParse(vs[2], out var b);
                v = new Color(r / (float)255, g / (float)255, b / (float)255);
            }
        }
    }
    private void ReadXml(XmlElement elem, string name, ref NGUIText.Alignment align)
    {
        if (elem.HasAttribute(name))
        {
            string v = elem.GetAttribute(name);
            // Matching is exact and case-sensitive, and any other value keeps the default
            // alignment.
            if (v == "Left")
            {
                align = NGUIText.Alignment.Left;
            }
            else if (v == "Right")
            {
                align = NGUIText.Alignment.Right;
            }
            else if (v == "Center")
            {
                align = NGUIText.Alignment.Center;
            }
        }
    }

    private void AddImage(string url)
    {
        var item = new DataPostPageItemImage();
        item.url = url;
        contents.Add(item);
    }
    private void AddLabel(string msg, NGUIText.Alignment align, int fontSize, string color, bool showBG, Color bgColor)
    {
        var item = new DataPostPageItemLabel();
        item.content = msg;
        item.align = align;
        item.fontSize = fontSize;
        item.color = color;
        item.showBG = showBG;
        item.bgColor = bgColor;
        contents.Add(item);
    }
    private void AddSpace(int height)
    {
        var item = new DataPostPageItemSpace();
        item.height = height;
        contents.Add(item);
    }
    private void AddTitle(string msg)
    {
        var item = new DataPostPageItemTitle();
        item.content = msg;
        contents.Add(item);
    }
}
