/// <summary>
/// Pairs a minimum point value with a reward list and a box level; the getters expose them, with
/// GetID returning the base id.
/// </summary>
public class ConfigAchievementPoint : ConfigRowAutoParse
{
    // 阅历值
	public int min_achieve_point;
	public ConfigMaterialList reward_item_list;

    // 宝箱档次
    public int box_level;

    public int GetID()
    {
        return id;
    }

    public int GetPoint()
    {
        return min_achieve_point;
    }

    /// <summary>
    /// Builds a new DataItem on every call from the first reward entry only, so the list must hold
    /// at least one entry.
    /// </summary>
    public DataItem GetRewardDataItem()
    {
        DataItem item = new DataItem();
        item.Init(reward_item_list.values[0].itemID, reward_item_list.values[0].itemCount);
        return item;
    }

    public ConfigMaterialList GetMtrlList()
    {
        return reward_item_list;
    }

    public int GetBoxLevel()
    {
        return box_level;
    }
}
