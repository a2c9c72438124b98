/*
 * Holds one chapter row, whose kind is read from the first entries of the type list. How the
 * chapter opens depends on that kind. Activity chapters open on configured weekdays. Other
 * chapters open when the level stored under key "1" of single_fight is found in the level table
 * and is not locked.
 */
using System;

/// <summary>
/// 章节配置
/// </summary>
public class ConfigChapter : ConfigRowAutoParse
{
    public int chapter_id;
    public string name;
    public KeyValueList single_fight = new KeyValueList();
    public KeyValueList multi_battle = new KeyValueList();
    public string bgIcon;
    public string minimapName;
    public StringList type;
    public StringList open_week_day = new StringList();
    public string close_tips;

    public override int GetKeyID()
    {
        return chapter_id;
    }

    public bool IsChapterOpened()
    {
        // 活动章节的话，需要判断开启星期
        if (IsActivityChapter())
        {
            return IsActivityOpenWeekDayMatch();
        }

        // Only the entry keyed "1" is checked. A missing entry, or a level id absent from the
        // level table, leaves the chapter closed.
        if (single_fight.values.ContainsKey("1"))
        {
            ConfigLevel level = SingletonObject<Config>.Get().level.Find(single_fight.values["1"].intValue);
            if (level != null)
            {
                return !level.IsLocked();
            }
        }
        return false;
    }

    public bool IsActivityOpenWeekDayMatch()
    {
        // A null or empty weekday list means the chapter is open every day.
        if (this.open_week_day == null)
        {
            return true;
        }

        if (this.open_week_day.variables.Count == 0)
        {
            return true;
        }

        // Compares today against each entry's intValue, so the table must use the same week
        // numbering as Util.GetTodayWeekNumber.
        int nToday = Util.GetTodayWeekNumber();
        foreach (StringVariable str in this.open_week_day.variables)
        {
            if (nToday == str.intValue)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsMainChapter()
    {
        // An empty type list counts as not main.
        if (this.type.variables.Count < 1)
        {
            return false;
        }

        return this.type.variables[0].strValue.CompareTo("main") == 0;
    }

    public bool IsActivityChapter()
    {
        if (this.type.variables.Count < 1)
        {
            return false;
        }

        return this.type.variables[0].strValue.CompareTo("activity") == 0;
    }

    public bool IsBattleTowerChapter()
    {
        if (this.type.variables.Count < 2)
        {
            return false;
        }

        // Needs at least two type entries: the first must be "activity" and the second
        // "battle_tower".
        return IsActivityChapter() && this.type.variables[1].strValue.CompareTo("battle_tower") == 0;
    }

    public bool EnableDisplayChapterIndex()
    {
        // Expects type to hold at least one entry, because it reads index 0 directly.
        // EnableHorizontalMove below has the same requirement.
        return this.type.variables[0].strValue.CompareTo("main") == 0;
    }

    public bool EnableHorizontalMove()
    {
        return this.type.variables[0].strValue.CompareTo("main") == 0;
    }
};
