/*
 * Holds one level row, parsed partly by the base auto parser and partly by reading Chinese-headed
 * columns in Parse. Helper methods decide three things. Whether the level is open today comes from
 * the weekday list. Whether it is unlocked comes from the passed-level list in DataCenterLevel.
 * Which kind of copy map it is comes from substrings of copy_map_type. The next level and the
 * environment are looked up from the global Config tables on first use and cached.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 关卡配置
/// </summary>
public class ConfigLevel : ConfigRowAutoParse
{
    public string level_name = "";

    /// <summary>
    /// 关卡中出现的怪物列表
    /// </summary>
    public StringList enemy_list = new StringList();

    /// <summary>
    /// 打完本关卡得到的物品清单
    /// </summary>
    public StringList reward_list = new StringList();

    /// <summary>
    /// 首次通关奖励的物品清单
    /// </summary>
    public ConfigMaterialList first_pass_reward_list = new ConfigMaterialList();

    public KeyValueList level_part;

    /// <summary>
    /// 首次出生点的索引
    /// </summary>
    public int start_num;

    /// <summary>
    /// 最大击败怪物数量
    /// </summary>
    public int max_battle_time;

    /// <summary>
    /// 玩家死亡需要等待的时间
    /// </summary>
    public int max_battle_wait;

    public string isLevelVisible = "";

    /// <summary>
    /// 关卡推荐战力
    /// </summary>
    public int recommend_power;

    public StringList open_week_day = new StringList();
    public int chapter;
    public ConfigMaterialList cost_hunting_permission = new ConfigMaterialList();
    public string copy_map_type;


    /// <summary>
    /// 解锁关卡依赖
    /// </summary>
    public int unlock_level;

    /// <summary>
    /// 关卡类型
    /// </summary>
    public string level_type = "";

    /// <summary>
    /// 关卡序号
    /// </summary>
    public string level_order;

    /// <summary>
    /// 限定角色皮肤ID
    /// </summary>
    public int mOnlyUseSkinId;

    /// <summary>
    /// 限定角色技能ID
    /// </summary>
    public StringList onlyUseSkillIndex = new StringList();
    public int environment;
    public int nextLevel;
    private ConfigLevel mNextLevel;
    private ConfigEnvironment mConfigEnvironment;

    public override void Parse(CSV csv, int line)
    {
        // The base parse runs first, and the explicit reads that follow then set these fields from
        // the named columns.
        base.Parse(csv, line);

        csv.GetRowValue(line, "关卡名字", out level_name);
        csv.GetRowValue(line, "推荐战力", out this.recommend_power, 0);
        csv.GetRowValue(line, "敌人", out this.enemy_list);
        csv.GetRowValue(line, "报酬", out this.reward_list);

        // The reward column holds a material string such as "101-2;102-1". It is handed to
        // ConfigMaterialList.Parse, which appends to the list created in the field initializer.
        string mtrlList = "";
        csv.GetRowValue(line, "首次通关奖励道具", out mtrlList);
        this.first_pass_reward_list.Parse(mtrlList);

        csv.GetRowValue(line, "隐藏关卡", out isLevelVisible);
        csv.GetRowValue(line, "副本类型", out copy_map_type);
        csv.GetRowValue(line, "解锁关卡", out this.unlock_level, 0);
        csv.GetRowValue(line, "关卡序号", out this.level_order);
        csv.GetRowValue(line, "限定角色皮肤", out this.mOnlyUseSkinId, 0);
        csv.GetRowValue(line, "限定技能", out this.onlyUseSkillIndex);
        csv.GetRowValue(line, "chapter", out this.chapter, 0);
        csv.GetRowValue(line, "下一关", out this.nextLevel, 0);
    }

    public ConfigLevel GetNextLevel()
    {
        // A nextLevel of 0 means no next level and skips the lookup. A failed lookup is not cached
        // and is retried on later calls.
        if (this.mNextLevel == null && this.nextLevel != 0)
        {
            this.mNextLevel = SingletonObject<Config>.Get().level.Find(this.nextLevel);
        }

        return this.mNextLevel;
    }

    public ConfigEnvironment GetConfigEnvironment()
    {
        if (this.mConfigEnvironment == null)
        {
            // There is no check for environment 0. A failed lookup stays uncached and is retried
            // on the next call.
            this.mConfigEnvironment = SingletonObject<Config>.Get().environment.Find(this.environment);
        }

        return this.mConfigEnvironment;
    }

    public System.Collections.Generic.List<ConfigMaterial> GetCostHuntingPermission()
    {
        // Returns null both for a missing list and for an empty one, so callers only need to test
        // for null.
        if (this.cost_hunting_permission == null)
        {
            return null;
        }

        if (this.cost_hunting_permission.values.Count == 0)
        {
            return null;
        }

        return this.cost_hunting_permission.values;
    }

    public bool IsOpenToday()
    {
        // An empty weekday list means always open. Otherwise today's week number must equal one
        // entry's intValue.
        return IsAlwaysOpen() || IsOpenWeekDayMatch();
    }

    /// <summary>
    /// 是否长期开启
    /// </summary>
    /// <returns></returns>
    public bool IsAlwaysOpen()
    {
        return this.open_week_day.variables.Count == 0;
    }

    public bool IsOpenWeekDayMatch()
    {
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

    public bool IsVisible()
    {
        // Only the exact text "显示" counts as visible. Any other value, including empty, hides the
        // level.
        return this.isLevelVisible == "显示";
    }

    public bool IsLocked()
    {
        // An unlock_level of 0 means no prerequisite. Otherwise the level stays locked until
        // unlock_level appears in the player's passed list.
        if (this.unlock_level == 0)
        {
            return false;
        }

        return !SingletonObject<DataCenterLevel>.Get().passLevelList.Contains(this.unlock_level);
    }

    public bool IsGuideLevel()
    {
        // Only the level whose id is 100 counts as the guide level.
        return (this.id == 100);
    }

    public bool IsSingleFight()
    {
        return (this.level_type == "SingleFight");
    }

    public bool IsMainCopyMap()
    {
        // Uses a substring match, so a type text naming several kinds matches each of them.
        // copy_map_type must not be null here or in the two checks below.
        return this.copy_map_type.IndexOf("主线副本") != -1;
    }

    public bool IsActivityCopyMap()
    {
        return this.copy_map_type.IndexOf("活动副本") != -1;
    }

    public bool IsBattleTowerCopyMap()
    {
        return this.copy_map_type.IndexOf("爬塔副本") != -1;
    }
};

public class ConfigLevelList : TConfigList<ConfigLevel>
{
};
