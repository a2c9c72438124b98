/*
 * Holds a tutorial text row, with its dialog lines and the side they are shown on. The row can be
 * matched either by anchor type plus index or by name.
 */
using UnityEngine;

/// <summary>
/// 配置
/// </summary>
public class ConfigGuideText : ConfigRowAutoParse
{
    // 指定新手引导的内容，为了直接支持与引导实体的绑定，
    // 使用枚举类型。
    public UIGuideAnchor.EAnchorType guide_type;
    
    // 引导类型对应的数字
    public int guide_index;

    // 为了直接支持与引导实体的绑定，使用名字来制定关联
    public string guide_name = "";

    // 对话框提示
    public StringList content = new StringList();

    /// <summary>
    /// Starts as EAnchorSide.NULL before any parsing.
    /// </summary>
    public EAnchorSide side = EAnchorSide.NULL;

};

public class ConfigGuideTextList : TConfigList<ConfigGuideText>
{
    public ConfigGuideText FindGuideText(UIGuideAnchor.EAnchorType type, int index)
    {
        // Both lookups are linear scans that return the first matching row. Later duplicates are
        // never reached, and null means no match.
        foreach (ConfigGuideText it in this.mTable)
        {
            if (it.guide_type == type && it.guide_index == index)
            {
                return it;
            }
        }

        return null;
    }

    public ConfigGuideText FindGuideText(string guideName)
    {
        foreach (ConfigGuideText it in this.mTable)
        {
            // Rows left with an empty guide_name match a lookup for the empty string.
            if (it.guide_name == guideName)
            {
                return it;
            }
        }

        return null;
    }
}
