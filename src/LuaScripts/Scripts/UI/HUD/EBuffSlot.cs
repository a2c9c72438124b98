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
            return EBuffSlot.MainIcon;
        }
    }
}
