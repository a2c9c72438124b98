// buff 图标的位置（Buff 表 buffSlot）
public enum EBuffSlot
{
    MainIcon,       // 头像
    HPBar,          // 血条
    /// <summary>
    /// Alias with the same value as MainIcon.
    /// </summary>
    HeadSlot0 = MainIcon,   // 头像：自己的头像旁（战斗窗口）的 buff 列表
}

public class EBuffSlotFunc
{
    public static EBuffSlot StrToEnum(string str)
    {
        if (str == "头像")
        {
            return EBuffSlot.MainIcon;
        }
        else if (str == "血条")
        {
            return EBuffSlot.HPBar;
        }
        else
        {
            // Any other string, null included, falls back to MainIcon.
            return EBuffSlot.MainIcon;
        }
    }
}
