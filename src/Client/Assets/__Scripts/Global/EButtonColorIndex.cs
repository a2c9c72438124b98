// ColorMgr.buttonBorderColor 的下标
public enum EButtonColorIndex
{
}
