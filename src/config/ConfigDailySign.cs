using UnityEngine;

/// <summary>
/// 每日签到
/// </summary>
public class ConfigDailySign : ConfigRowAutoParse
{
    /// <summary>
    /// 签到进度
    /// </summary>
    public int day_count;
    
    /// <summary>
    /// 每日奖励道具编号
    /// </summary>
    public int item_id;

    /// <summary>
    /// 每日奖励道具数量
    /// </summary>
    public int item_num;

    /// <summary>
    /// 该值有且只有一个，其他都为空。一旦有值的时候，每日签到界面的 day_count 变为对应的日期。
    /// </summary>
    public StringList key_day = new StringList();

    /// <summary>
    /// 主键
    /// </summary>
    /// <returns></returns>
    public override int GetKeyID()
    {
        return this.day_count;
    }

}


/// <summary>
/// 每日签到列表
/// </summary>
public class ConfigDailySignList : TConfigList<ConfigDailySign>
{
    public ConfigDailySign FindDailySign(int dayCount)
    {
        return Find(dayCount);
    }
}
