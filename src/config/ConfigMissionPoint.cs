/*
 * Holds an activity-point reward tier: the points needed, the reward materials and a box level.
 * Its list turns every tier into a progress item.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 活跃度奖励
/// </summary>
public class ConfigMissionPoint : ConfigRowAutoParse
{
    /// <summary>
    /// 奖励领取的活跃度要求
    /// </summary>
    public int min_mission_point;
    /// <summary>
    /// 奖励
    /// </summary>
    public ConfigMaterialList reward_item_list;
    /// <summary>
    /// 活跃度宝箱ID
    /// </summary>
    public int box_level;

    /// <summary>
    /// 返回活跃度宝箱ID
    /// </summary>
    public int GetID()
    {
        // Returns the base row id, while GetBoxLevel returns box_level.
        return this.id;
    }

    /// <summary>
    /// 返回要求的活跃点数
    /// </summary>
    public int GetPoint()
    {
        return this.min_mission_point;
    }

    /// <summary>
    /// 奖励对应的DataItem
    /// </summary>
    public DataItem GetRewardDataItem()
    {
        // Builds a new DataItem on every call from the first reward only. The reward list must
        // hold at least one entry for this indexing to work.
        DataItem dataItem = new DataItem();
        dataItem.Init(this.reward_item_list.values[0].itemID, this.reward_item_list.values[0].itemCount);
        return dataItem;
    }

    /// <summary>
    /// 返回奖励的物品ID和数量
    /// </summary>
    /// <returns></returns>
    public ConfigMaterialList GetMtrlList()
    {
        return this.reward_item_list;
    }

    /// <summary>
    /// 返回活跃度宝箱ID
    /// </summary>
    /// <returns></returns>
    public int GetBoxLevel()
    {
        return this.box_level;
    }
}
public class ConfigMissionPointList : TConfigList<ConfigMissionPoint>
{
    /// <summary>
    /// 返回活跃度节点数据
    /// </summary>
    /// <returns></returns>
    public List<DataProgressItem> GetDataProgressItems()
    {
        List<DataProgressItem> items = new List<DataProgressItem>();
        // Creates one DataProgressItem per row in table order, carrying the id, required points
        // and box level.
        foreach (ConfigMissionPoint configItem in this.mTable)
        {
            DataProgressItem dataItem = new DataProgressItem(configItem.id, configItem.min_mission_point, configItem.box_level);
            items.Add(dataItem);
        }
        // An empty table gives null rather than an empty list.
        if (items.Count > 0)
        {
            return items;
        }
        return null;
    }
}
