/// <summary>
/// Lazily builds a cached array holding the names of ELabelType values 0 to 7, then answers each
/// lookup by indexing it.
/// </summary>
public class EnumToStr
{
    static string[] s_ELabelType;
    public static string ToString(UIHeadLabel.ELabelType labelType)
    {
        if (s_ELabelType == null)
        {
            s_ELabelType = new string[8];
            for (int i = 0; i < 8; i++)
            {
                s_ELabelType[i] = ((UIHeadLabel.ELabelType)i).ToString();
            }
        }

        // A value outside 0 to 7 falls past the array and throws IndexOutOfRangeException.
        return s_ELabelType[(int)labelType];
    }
}
