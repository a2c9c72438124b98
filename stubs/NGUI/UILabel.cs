// Stand-in for NGUI's UILabel: text with font settings; its printed size is measured plainly (NGUIText) and, by the overflow method, resizes the label. Nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ResizeFreely, ResizeHeight }

    public enum Crispness { Never, OnDesktop }

    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    public Crispness keepCrispWhenShrunk = Crispness.OnDesktop;
    public Color effectColor = Color.black;
    public Font trueTypeFont;

    string mText = "";
    int mFontSize = 16;
    Overflow mOverflow = Overflow.ShrinkContent;
    bool mMultiLine = true;
    int mMaxLineCount;
    Vector2 mPrintedSize;
    bool mChanged = true;
    bool mProcessing;

    public string text
    {
        get { return mText; }
        set
        {
            value = value ?? "";
            if (mText == value)
                return;
            mText = value;
            ProcessText();
        }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set { if (mFontSize != value) { mFontSize = value; ProcessText(); } }
    }

    public Overflow overflowMethod
    {
        get { return mOverflow; }
        set { if (mOverflow != value) { mOverflow = value; ProcessText(); } }
    }

    public bool multiLine
    {
        get { return mMultiLine; }
        set { if (mMultiLine != value) { mMultiLine = value; ProcessText(); } }
    }

    public int maxLineCount
    {
        get { return mMaxLineCount; }
        set { if (mMaxLineCount != value) { mMaxLineCount = value; ProcessText(); } }
    }

    public Vector2 printedSize
    {
        get
        {
            if (mChanged)
                ProcessText();
            return mPrintedSize;
        }
    }

    protected override void OnResize()
    {
        ProcessText();
    }

    // Copies this label's settings into NGUIText for measuring.
    public void UpdateNGUIText()
    {
        NGUIText.fontSize = mFontSize;
        NGUIText.rectWidth = (mOverflow == Overflow.ResizeFreely || !mMultiLine) ? 0f : mWidth;
        NGUIText.maxLines = mMultiLine ? mMaxLineCount : 1;
    }

    // Measures the text and grows or shrinks the label as its overflow method says.
    void ProcessText()
    {
        if (mProcessing)
            return;
        mProcessing = true;
        UpdateNGUIText();
        mPrintedSize = NGUIText.CalculatePrintedSize(mText);
        // ShrinkContent leaves the label and its font as they are in this stub, while NGUI's
        // UILabel lowers the printed font size until the text fits.
        if (mOverflow == Overflow.ResizeFreely)
        {
            mWidth = Mathf.Max(2, Mathf.CeilToInt(mPrintedSize.x));
            mHeight = Mathf.Max(2, Mathf.CeilToInt(mPrintedSize.y));
        }
        else if (mOverflow == Overflow.ResizeHeight)
        {
            mHeight = Mathf.Max(2, Mathf.CeilToInt(mPrintedSize.y));
        }
        mChanged = false;
        mProcessing = false;
    }

    public void Update()
    {
        if (mChanged)
            ProcessText();
    }
}
