/*
 * Holds one equipment upgrade step for a hero part and level, with the hero level and materials
 * that step needs.
 */
using UnityEngine;

public class ConfigEquipmentLevelUp : ConfigRowAutoParse
{
    /// <summary>
    /// 角色ID
    /// </summary>
    public int monster_id;

    /// <summary>
    /// 装备栏位
    /// </summary>
    public int equipment_part;

    /// <summary>
    /// 装备等级
    /// </summary>
    public int equipment_level;

    /// <summary>
    /// 角色需要的最低等级
    /// </summary>
    public int require_character_level;

    /// <summary>
    /// 需要的升级材料
    /// </summary>
    public ConfigMaterialList material;

    /// <summary>
    /// 检测该装备是否满足升级所需的所有条件
    /// </summary>
    /// <returns></returns>
    public bool IsLevelUpReady()
    {
        // Checks the currently selected hero in DataCenterHero rather than monster_id, then checks
        // item counts through material.
        if (SingletonObject<DataCenterHero>.Get().selectedHero.level.value < this.require_character_level)
        {
            return false;
        }

        return this.material.IsMaterialReady();
    }
}


public class ConfigEquipmentLevelUpList : TConfigList<ConfigEquipmentLevelUp>
{
    public ConfigEquipmentLevelUp FindEquip(int actorID, int partIndex, int level)
    {
        // Builds a composite key: actor 12, part 3, level 7 give 1200000 + 3000 + 7 = 1203007.
        // Keys stay distinct only while level is below 1000 and part below 100. The stat list uses
        // 10000 as the actor multiplier, so the two keys differ for the same inputs.
        int uniqueKey = actorID * 100000 + partIndex * 1000 + level;
        return this.Find(uniqueKey);
    }
}
