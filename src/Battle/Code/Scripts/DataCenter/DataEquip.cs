/*
 * Wraps one equipment's config entry and checks whether it can be forged to the next level.
 */
using UnityEngine;

public class DataEquip
{
    public ActionWraper onChanged = new ActionWraper();

    public ConfigEquipmentStat equipInfo;

    public void Init(int id)
    {
        // Looks the id up in the equipment config; the checks below read equipInfo as found here.
        equipInfo = SingletonObject<Config>.Get().equipment_stats.Find(id);
    }

    /// <summary>
    /// 检查是否能强化。
    /// </summary>
    /// <returns></returns>
    public EReturnCode CheckForgeRequirement()
    {
        // Checks run in order and the first failure is returned. The max-level check comes first
        // because the later checks read the next-level info, which is null at max level.
        if (IsEquipLevelFull())
        {
            return EReturnCode.EquipLevelFull;
        }

        if (SingletonObject<DataCenterPlayerInfo>.Get().playerLevel.value < equipInfo.GetLevelUpInfo().require_character_level)
        {
            return EReturnCode.PlayerLevelShortage;
        }

        if (!equipInfo.GetLevelUpInfo().material.IsMaterialReady())
        {
            return EReturnCode.MtrlShortage;
        }

        return EReturnCode.Success;
    }

    /// <summary>
    /// 是否装备达到最大等级了。
    /// </summary>
    /// <returns></returns>
    public bool IsEquipLevelFull()
    {
        // 下一级的数据没有了，说明已经达到最大等级。
        if (equipInfo.GetLevelUpInfo() == null)
        {
            return true;
        }
        return false;
    }
}
