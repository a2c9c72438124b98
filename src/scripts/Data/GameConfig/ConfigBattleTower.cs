/// <summary>
/// Tower stage rows and the list that locates the player in them. Progress comes from the player's
/// tower_max_pass_id: the current tower is the first row after it in table order, and the row
/// checks compare their id with that tower. GetSkipTarget adds the best hero power to the best pet
/// power and walks forward through the rows whose minimum skip power it meets. The lookups scan
/// mTable in order, so they expect rows to ascend by id.
/// </summary>
public class ConfigBattleTower : ConfigRowAutoParse
{
    public int floor;
    public int serialNumber;
    public int levelID;
    public int expectPlayerLevel;
    public ConfigMaterialList passWeeklyReward;
    public ConfigMaterialList passDailyReward;
    public int firstPassResetable;
    public int firstPassBitset;
    public int weekResetLevel;
    public int moreWeekResetLevel;
    public int passUnlockLevel;
    public int minSkipPower;

    private ConfigLevel mLevel;

    public override void Parse(CSV csv, int line)
    {
        base.Parse(csv, line);
        
        csv.GetRowValue(line, "层数", out floor);
        csv.GetRowValue(line, "序号", out serialNumber);
        csv.GetRowValue(line, "关卡表id", out levelID);
        csv.GetRowValue(line, "关卡等级期望", out expectPlayerLevel);
        string passWeeklyRewardString = "";
        csv.GetRowValue(line, "通关周结算奖励", out passWeeklyRewardString);
        passWeeklyReward.Parse(passWeeklyRewardString);
        string passDailyRewardString = "";
        csv.GetRowValue(line, "通关日结算奖励", out passDailyRewardString);
        passDailyReward.Parse(passDailyRewardString);
        csv.GetRowValue(line, "首通奖励可重置", out firstPassResetable);
        csv.GetRowValue(line, "首通奖励比特位索引", out firstPassBitset);
        csv.GetRowValue(line, "周结算重置关卡", out weekResetLevel);
        csv.GetRowValue(line, "隔周结算重置关卡", out moreWeekResetLevel);
        csv.GetRowValue(line, "通关解锁关卡", out passUnlockLevel);
        csv.GetRowValue(line, "可跳过最低战力", out minSkipPower);
    }

    public ConfigLevel GetLevel()
    {
        if (mLevel == null)
        {
            mLevel = SingletonObject<Config>.Get().level.Find(levelID);
        }
        return mLevel;
    }

    public bool IsLocked()
    {
        return id > Config.Get().battle_tower.GetCurTowerID();
    }

    /// <summary>
    /// A row can be both passed and current: when no row comes after the passed id, the current
    /// tower falls back to the last passed row.
    /// </summary>
    public bool IsCurrent()
    {
        return id == Config.Get().battle_tower.GetCurTowerID();
    }

    public bool IsPassed()
    {
        return id <= DataCenterPlayerInfo.Get().hallData.value.tower_max_pass_id;
    }
}

public class ConfigBattleTowerList : TConfigList<ConfigBattleTower>
{
    /// <summary>
    /// Returns the first row after the passed one whose minSkipPower exceeds the current power, or
    /// the last row if the power meets them all. It returns null when that row is just the next
    /// tower or no row follows. For example, with 103 passed, rows 104/105/106 needing 100/200/500
    /// and power 300: 104 and 105 pass, 106 stops the walk, and 106 is returned because the next
    /// tower is 104. With power 50, 104 stops the walk and null is returned.
    /// </summary>
    public ConfigBattleTower GetSkipTarget()
    {
        int warPower = DataCenterHero.Get().GetMaxHeroPower()
            + DataCenterPet.Get().GetMaxPetPower();
        int passedID = DataCenterPlayerInfo.Get().hallData.value.tower_max_pass_id;
        int nextTowerID = GetNextTowerID(passedID);
        ConfigBattleTower result = null;
        foreach (ConfigBattleTower element in this.mTable)
        {
            if (element.id > passedID)
            {
                if (element.minSkipPower <= warPower)
                {
                    result = element;
                    passedID = element.id;
                }
                else
                {
                    result = element;
                    break;
                }
            }
        }
        if (result != null && result.id == nextTowerID)
        {
            return null;
        }
        else
        {
            return result; 
        }
    }

    public System.Collections.Generic.List<ConfigBattleTower> GetCurFloorOfTowers()
    {
        return GetBattleTowerOnSameFloor(GetCurTowerID());
    }

    public int GetCurBattleTowerFloor()
    {
        return GetNextTowerFloor(DataCenterPlayerInfo.Get().hallData.value.tower_max_pass_id);
    }

    public ConfigBattleTower GetCurBattleTower()
    {
        return GetNextTower(DataCenterPlayerInfo.Get().hallData.value.tower_max_pass_id);
    }

    public int GetCurTowerID()
    {
        return GetNextTowerID(DataCenterPlayerInfo.Get().hallData.value.tower_max_pass_id);
    }

    /// <summary>
    /// Falls back to the fixed id 101 when GetNextTower finds nothing.
    /// </summary>
    int GetNextTowerID(int maxPassedID)
    {
        var nextBattleTower = GetNextTower(maxPassedID);
        if(nextBattleTower != null)
        {
            return nextBattleTower.id;
        }
        else
        {
            return 101;
        }
    }

    /// <summary>
    /// Floor 1 is the fallback when GetNextTower finds nothing.
    /// </summary>
    int GetNextTowerFloor(int maxPassedID)
    {
        var nextBattleTower = GetNextTower(maxPassedID);
        if (nextBattleTower != null)
        {
            return nextBattleTower.floor;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Returns the first row with an id above maxPassedID, or failing that the row equal to it, so
    /// a player who passed the final row stays on it. Returns null when neither exists, for example
    /// with an empty table.
    /// </summary>
    ConfigBattleTower GetNextTower(int maxPassedID)
    {
        foreach(ConfigBattleTower tower in this.mTable)
        {
            if(tower.id > maxPassedID)
            {
                return tower;
            }
        }

        foreach (ConfigBattleTower tower in this.mTable)
        {
            if (tower.id == maxPassedID)
            {
                return tower;
            }
        }

        return null;
    }

    System.Collections.Generic.List<ConfigBattleTower> GetBattleTowerOnFloor(int floor)
    {
        System.Collections.Generic.List<ConfigBattleTower> ret =
            new System.Collections.Generic.List<ConfigBattleTower>();
        foreach (ConfigBattleTower tower in this.mTable)
        {
            if (tower.floor == floor)
            {
                ret.Add(tower);
            }
        }
        return ret;
    }

    /// <summary>
    /// Returns an empty list when towerID is not in the table.
    /// </summary>
    System.Collections.Generic.List<ConfigBattleTower> GetBattleTowerOnSameFloor(int towerID)
    {
        System.Collections.Generic.List<ConfigBattleTower> ret =
            new System.Collections.Generic.List<ConfigBattleTower>();
        ConfigBattleTower found = null;
        foreach (ConfigBattleTower tower in this.mTable)
        {
            if (tower.id == towerID)
            {
                found = tower;
                break;
            }
        }

        if (found != null)
        {
            ret = GetBattleTowerOnFloor(found.floor);
        }
        return ret;
    }

    /// <summary>
    /// Returns the first row that uses the level, or null.
    /// </summary>
    public ConfigBattleTower GetBattleTowerByLevelId(int levelID)
    {
        ConfigBattleTower battleTower = null;
        foreach (ConfigBattleTower tower in this.mTable)
        {
            if (tower.levelID == levelID)
            {
                battleTower = tower;
                break;
            }
        }
        return battleTower;
    }
}
