/// <summary>
/// 任务
/// </summary>
public class ConfigMission : ConfigRowAutoParse
{
    /// <summary>
    /// 任务ID
    /// </summary>
    public int mission_id;
    /// <summary>
    /// 任务名
    /// </summary>
    public string mission_name;
    /// <summary>
    /// 任务图标
    /// </summary>
    public string mission_icon;
    /// <summary>
    /// 任务描述
    /// </summary>
    public string mission_desc;
    /// <summary>
    /// 奖励活跃点数
    /// </summary>
    public int mission_point;
    /// <summary>
    /// 任务奖励物品
    /// </summary>
    public ConfigMaterialList mission_reward_items;
    /// <summary>
    /// 活跃度目标类型
    /// </summary>
    public string target_type;
    /// <summary>
    /// 活跃度目标计数
    /// </summary>
    public int target_count;
    /// <summary>
    /// 活跃度目标参数1
    /// </summary>
    public int target_param1;
    /// <summary>
    /// 活跃度目标参数2
    /// </summary>
    public int target_param2;
    /// <summary>
    /// 是否随机的活跃度系统9选3的计算，1随机0非随机
    /// </summary>
    public int is_random;

    /// <summary>
    /// Built from the first reward material on first request and reused afterwards.
    /// </summary>
    private DataItem mRewardDataItem;

    /// <summary>
    /// Returns mission_id as the row key; FindMission passes a mission id to Find.
    /// </summary>
    public override int GetKeyID()
    {
        return this.mission_id;
    }
    /// <summary>
    /// Reads each field from its Chinese-named column after the base parse. Numeric columns default
    /// to 0.
    /// </summary>
    public override void Parse(CSV csv, int line)
    {
        base.Parse(csv, line);

        csv.GetRowValue(line, "任务id", out this.mission_id, 0);
        csv.GetRowValue(line, "任务名字", out this.mission_name);
        csv.GetRowValue(line, "图标", out this.mission_icon);
        csv.GetRowValue(line, "描述", out this.mission_desc);
        csv.GetRowValue(line, "活跃点数", out this.mission_point, 0);
        string mtrlList = "";
        csv.GetRowValue(line, "奖励道具", out mtrlList);
        // mission_reward_items has no initializer in this class, so it must be non-null by the
        // time this line runs.
        this.mission_reward_items.Parse(mtrlList);
        csv.GetRowValue(line, "目标类型", out this.target_type);
        csv.GetRowValue(line, "目标计数", out this.target_count, 0);
        csv.GetRowValue(line, "目标参数1", out this.target_param1, 0);
        csv.GetRowValue(line, "目标参数2", out this.target_param2, 0);
        csv.GetRowValue(line, "是否随机", out this.is_random, 0);
    }

    /// <summary>
    /// 返回图标ID
    /// </summary>
    public string GetIcon()
    {
        return this.mission_icon;
    }

    /// <summary>
    /// 返回任务名
    /// </summary>
    public string GetMissionName()
    {
        return this.mission_name;
    }

    /// <summary>
    /// 返回任务描述
    /// </summary>
    public string GetMissionDesc()
    {
        return this.mission_desc;
    }

    /// <summary>
    /// 返回奖励的活跃点数
    /// </summary>
    /// <returns></returns>
    public int GetRewardPoint()
    {
        return this.mission_point;
    }

    /// <summary>
    /// 返回奖励的DataItem
    /// </summary>
    /// <returns></returns>
    public DataItem GetRewardDataItem()
    {
        // Uses only the first reward material. With no reward materials this returns null.
        if (this.mRewardDataItem == null && this.mission_reward_items.values.Count > 0)
        {
            this.mRewardDataItem = new DataItem();
            this.mRewardDataItem.Init(this.mission_reward_items.values[0].itemID, this.mission_reward_items.values[0].itemCount);
        }

        return this.mRewardDataItem;
    }

    /// <summary>
    /// 返回活跃度达成参数
    /// </summary>
    public int GetMissionValue()
    {
        // Returns target_count, the count the mission's target must reach.
        return this.target_count;
    }
}
public class ConfigMissionList : TConfigList<ConfigMission>
{
    public ConfigMission FindMission(int missionID)
    {
        return this.Find(missionID);
    }
}
