/*
 * Turns each point tier, in table order, into a DataProgressItem of id, minimum points and box
 * level. Returns null rather than an empty list when the table has no rows.
 */
using System.Collections.Generic;

public class ConfigAchievementPointList : TConfigList<ConfigAchievementPoint>
{
    public List<DataProgressItem> GetDataProgressItems()
    {
        var items = new List<DataProgressItem>();
       
        //添加宝箱奖励
        foreach (ConfigAchievementPoint item in this.mTable)
        {
            DataProgressItem proItem = new DataProgressItem(item.id, item.min_achieve_point, item.box_level);
            items.Add(proItem);
        }

        if (items.Count > 0)
            return items;
        return null;
    }
}
