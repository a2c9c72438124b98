/*
 * Query helpers over the achievement table, each working by a linear scan of mTable.
 * GetProgressPercentList joins server progress from DataCenterAdventureDiary with per-category row
 * counts that are built once from the config. It turns them into integer completion percentages
 * for each first and second category. The same list and dictionaries are reused on every call, so
 * a returned result is overwritten by the next call.
 */
using System.Collections.Generic;
using NetIOLayer;
public class ConfigAchievementList : TConfigList<ConfigAchievement>
{
    /// <summary>
    /// 根据成就id查找相关成就
    /// </summary>
    /// <param name="achievementID"></param>
    /// <returns></returns>
    public ConfigAchievement FindAchievement(int achievementID)
    {
        // The first row with the id wins; returns null when none matches.
        foreach(var achievement in mTable)
        {
            if (achievement.achievement_id == achievementID)
                return achievement;
        }
        return null;
    }

    /// <summary>
    /// 由二级分类查找到一级分类 secondTypeIDList包含二级分类id集合，返回一级分类id集合
    /// </summary>
    /// <returns></returns>
    public List<int> GetTypeIDListFromSecondType(List<int> secondTypeIDList)
    {
        var typeIDList = new List<int>();
        foreach(var configItem in mTable)
        {
            // Skipping a first type that is already found avoids rescanning secondTypeIDList for
            // it.
            if (typeIDList.Contains(configItem.first_type_id))
            {
                continue;
            }
            foreach(var secondID in secondTypeIDList)
            {
                if(configItem.secondary_type_id == secondID)
                {
                    typeIDList.Add(configItem.first_type_id);
                    break;
                }
            }
        }
        return typeIDList;
    }


    /// <summary>
    /// Rows per first type, rows per second type, and the first type of each second type, where the
    /// first row seen decides. All three are filled by BuildTypeAmountDic.
    /// </summary>
    private Dictionary<int, int> firstTypeAmount = new Dictionary<int, int>();
    private Dictionary<int, int> secondTypeAmount = new Dictionary<int, int>();
    private Dictionary<int, int> secondFirstMapper = new Dictionary<int, int>();

    /// <summary>
    /// One pass over the table; each row adds one to the count of its first type and of its second
    /// type.
    /// </summary>
    private void BuildTypeAmountDic()
    {
        firstTypeAmount.Clear();
        secondTypeAmount.Clear();
        secondFirstMapper.Clear();
        foreach (var configItem in mTable)
        {
            if (!firstTypeAmount.ContainsKey(configItem.first_type_id))
            {
                firstTypeAmount.Add(configItem.first_type_id, 0);
            }
            firstTypeAmount[configItem.first_type_id] = firstTypeAmount[configItem.first_type_id] + 1;
            if (!secondTypeAmount.ContainsKey(configItem.secondary_type_id))
            {
                secondTypeAmount.Add(configItem.secondary_type_id, 0);
            }
            secondTypeAmount[configItem.secondary_type_id] = secondTypeAmount[configItem.secondary_type_id] + 1;
            if (!secondFirstMapper.ContainsKey(configItem.secondary_type_id))
            {
                secondFirstMapper.Add(configItem.secondary_type_id, configItem.first_type_id);
            }
        }
    }

    /// <summary>
    /// Reused return value: index 0 holds the first-type percents and index 1 the second-type
    /// percents.
    /// </summary>
    private List<Dictionary<int, int>> progressPercentReturnList = new List<Dictionary<int, int>>();
    private Dictionary<int, int> firstTypeCompleteAmount = new Dictionary<int, int>();
    private Dictionary<int, int> secondTypeCompleteAmount = new Dictionary<int, int>();
    private Dictionary<int, int> firstTypeCompletePercent = new Dictionary<int, int>();
    private Dictionary<int, int> secondTypeCompletePercent = new Dictionary<int, int>();
    public List<Dictionary<int, int>> GetProgressPercentList()
    {
        var resultList = SingletonObject<DataCenterAdventureDiary>.Get().achievementProgressInfoList.value;
        if (resultList == null)
        {
            // Null means there is no progress data yet, and callers must handle it before
            // indexing.
            return null;
        }

        progressPercentReturnList.Clear();
        firstTypeCompleteAmount.Clear();
        firstTypeCompletePercent.Clear();
        secondTypeCompleteAmount.Clear();
        secondTypeCompletePercent.Clear();

        //第一次调用此方法
        if(firstTypeAmount.Keys.Count <= 0 || secondTypeAmount.Keys.Count <= 0 || secondFirstMapper.Keys.Count <= 0)
        {
            BuildTypeAmountDic();
        }

        foreach(var unit in resultList)
        {
            if(!secondTypeCompleteAmount.ContainsKey(unit.sub_type))
            {
                secondTypeCompleteAmount.Add(unit.sub_type, 0);
            }
            // done_count is summed per sub_type. A sub_type with no config row is counted here,
            // but it gets no first type and is left out of the output.
            secondTypeCompleteAmount[unit.sub_type] = secondTypeCompleteAmount[unit.sub_type] + unit.done_count;
            if(secondFirstMapper.ContainsKey(unit.sub_type))
            {
                int firstType = secondFirstMapper[unit.sub_type];
                if(!firstTypeCompleteAmount.ContainsKey(firstType))
                {
                    firstTypeCompleteAmount.Add(firstType, 0);
                }
                firstTypeCompleteAmount[firstType] = firstTypeCompleteAmount[firstType] + unit.done_count;
            }
        }

        foreach(var firstID in firstTypeAmount.Keys)
        {
            if(firstTypeCompleteAmount.ContainsKey(firstID))
            {
                // The float cast avoids integer division, and the percent is then truncated with
                // no clamp. For example, 3 done out of 8 rows gives 37.5, stored as 37; done
                // counts above the row count give values over 100.
                firstTypeCompletePercent.Add(firstID, (int)((float)firstTypeCompleteAmount[firstID] / firstTypeAmount[firstID] * 100));
            }
            else
            {
                // Types with no progress still get an entry of 0, so each configured type appears
                // in the result.
                firstTypeCompletePercent.Add(firstID, 0);
            }
        }

        foreach(var secondID in secondTypeAmount.Keys)
        {
            if(secondTypeCompleteAmount.ContainsKey(secondID))
            {
                secondTypeCompletePercent.Add(secondID, (int)((float)secondTypeCompleteAmount[secondID] / secondTypeAmount[secondID] * 100));
            }
            else
            {
                secondTypeCompletePercent.Add(secondID, 0);
            }
        }

        progressPercentReturnList.Add(firstTypeCompletePercent);
        progressPercentReturnList.Add(secondTypeCompletePercent);

        return progressPercentReturnList;
    }
}
