/*
 * Holds tip text rows and picks one at random.
 */
using UnityEngine;

public class ConfigTipText : ConfigRowAutoParse
{
    public string content = "";
    public string zh = "";

    /// <summary>
    /// Returns the zh column, not content.
    /// </summary>
    public string GetContent()
    {
        return zh;
    }
}

public class ConfigTipTextList : TConfigList<ConfigTipText>
{
    private System.Random random = new System.Random();

    public ConfigTipText GetRandomTip()
    {
        if (mTable.count > 0)
        {
            // The upper bound of Next is exclusive, so index stays between 0 and count - 1.
            int index = random.Next(0, mTable.count);

            return mTable.GetValue(index);
        }
        
        return null;
    }

}
