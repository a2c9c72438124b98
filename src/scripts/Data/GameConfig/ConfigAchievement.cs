/// <summary>
/// One achievement row. Parse runs the base parse and then reads each field from its Chinese-named
/// CSV column, parsing the reward cell into a ConfigMaterialList. GetKeyID makes achievement_id the
/// table key. The getters expose the fields, with the reward turned lazily into a cached DataItem.
/// </summary>
public class ConfigAchievement : ConfigRowAutoParse
{
	//成就Id
	public int achievement_id;
	
	//大类名字
	public string first_type_name;
	
	//大类Id
	public int first_type_id;
	
	//子类名字
	public string secondary_type_name;
	
	//子类Id
	public int secondary_type_id;
	
	//子类内序号
	public int secondary_type_serialnumber;
	
	//成就名字
	public string achievement_name;
	
	//描述
	public string achievement_desc;
	
	//参数用1
	public string param1;
	
	//参数用2
	public string param2;
	
	//图标
	public string achievement_icon;
	
	//阅历点数
	public int achievement_point;
	
	//奖励道具
	public ConfigMaterialList achievement_reward_items;
	
	//目标类型
	public string target_type;
	
	//目标计数
	public int target_count;
	
	//目标参数1
	public int target_param1;
	
	//目标参数2
	public int target_param2;
	

    /// <summary>
    /// Cache for GetRewardDataItem; it stays null while the reward list is empty.
    /// </summary>
    private DataItem mRewardDataItem = null;

    public override int GetKeyID() 
	{
		return achievement_id;
	}
	
	public override void Parse(CSV csv, int line)
	{
        // The base parse runs before the named columns, so the reads below have the final say for
        // the fields they set.
        base.Parse(csv, line);
		
		//成就Id
		csv.GetRowValue(line, "成就Id", out achievement_id);
		
		//大类名字
		csv.GetRowValue(line, "大类名字", out first_type_name);
		
		//大类Id
		csv.GetRowValue(line, "大类Id", out first_type_id);
		
		//子类名字
		csv.GetRowValue(line, "子类名字", out secondary_type_name);
		
		//子类Id
		csv.GetRowValue(line, "子类Id", out secondary_type_id);
		
		//子类内序号
		csv.GetRowValue(line, "子类内序号", out secondary_type_serialnumber);
		
		//成就名字
		csv.GetRowValue(line, "成就名字", out achievement_name);
		
		//描述
		csv.GetRowValue(line, "描述", out achievement_desc);
		
		//参数用1
		csv.GetRowValue(line, "参数用1", out param1);
		
		//参数用2
		csv.GetRowValue(line, "参数用2", out param2);
		
		//图标
		csv.GetRowValue(line, "图标", out achievement_icon);
		
		//阅历点数
		csv.GetRowValue(line, "阅历点数", out achievement_point);
		
		//奖励道具
		string sAchievement_reward_items = "";
		// The reward cell is read as raw text and handed to the list's own Parse. The list field
		// must already exist, since Parse is called on it directly.
		csv.GetRowValue(line, "奖励道具", out sAchievement_reward_items);
		achievement_reward_items.Parse(sAchievement_reward_items);
		
		//目标类型
		csv.GetRowValue(line, "目标类型", out target_type);
		
		//目标计数
		csv.GetRowValue(line, "目标计数", out target_count);
		
		//目标参数1
		csv.GetRowValue(line, "目标参数1", out target_param1);
		
		//目标参数2
		csv.GetRowValue(line, "目标参数2", out target_param2);
	}

    //获取条目显示的Icon
    public string GetIcon()
    {
        return achievement_icon;
    }

    public string GetFirstTypeName()
    {
        return first_type_name;
    }

    public int GetFirstTypeID()
    {
        return first_type_id;
    }

    public string GetSecondTypeName()
    {
        return secondary_type_name;
    }

    public int GetSecondTypeID()
    {
        return secondary_type_id;
    }

    public int GetSecondTypeSerial()
    {
        return secondary_type_serialnumber;
    }

    public string GetAchievementName()
    {
        return achievement_name;
    }

    public string GetAchievementDesc()
    {
        return achievement_desc;
    }

    public int GetRewardPoint()
    {
        return achievement_point;
    }

    /// <summary>
    /// Uses only the first reward entry: a list of item 1001 x2 and item 1002 x5 yields a DataItem
    /// for 1001 x2. With an empty list it returns null, and because nothing is cached it checks
    /// again on each call.
    /// </summary>
    public DataItem GetRewardDataItem()
    {
        if (mRewardDataItem == null)
        {
            if (achievement_reward_items.values.Count > 0)
            {
                mRewardDataItem = new DataItem();
                mRewardDataItem.Init(achievement_reward_items.values[0].itemID, achievement_reward_items.values[0].itemCount);
            }
        }

        return mRewardDataItem;
    }

    /// <summary>
    /// Returns the configured goal count (target_count), not the player's progress.
    /// </summary>
    public int GetAchievementValue()
    {
        return target_count;
    }
}
