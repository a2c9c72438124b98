// 引导文字的位置（ConfigGuideText.side）；Big 之外的值即 UIGuideMaskWindow.textList 的下标
public enum EAnchorSide
{
    NULL = -1,
    Big,
}
