/*
 * Holds stats for one piece of equipment at one level. Helpers link it to its upgrade row and to
 * the same part one level higher, and each link is cached after its first successful lookup.
 * Quality drives both the display color taken from ColorMgr and the sprite name suffix.
 */
using UnityEngine;
using System;

public class ConfigEquipmentStat : ConfigRowAutoParse
{
    public int monster_id;
    public int equipment_part;
    public int equipment_level;
    public string equipment_icon;

    public int atk;
    public int hp;
    public int def;
    public int critical;
    public int dodge;

    /// <summary>
    /// 装备品质索引值，用于访问颜色列表
    /// </summary>
    public int quality;
    public int quality_level;

    public int force;

    private ConfigEquipmentLevelUp mLevelUpInfo;
    private ConfigEquipmentStat mNextLevelEquip;

    public ConfigEquipmentLevelUp GetLevelUpInfo()
    {
        // The cache is set only when the lookup succeeds, so a missing row is looked up again on
        // every call.
        if (this.mLevelUpInfo == null)
        {
            this.mLevelUpInfo = SingletonObject<Config>.Get().equipment_levelup.FindEquip(this.monster_id, this.equipment_part, this.equipment_level);
        }

        return this.mLevelUpInfo;
    }

    /// <summary>
    /// The equipment of the next level.
    /// </summary>
    /// <returns></returns>
    public ConfigEquipmentStat GetNextLevelEquip()
    {
        if (this.mNextLevelEquip == null)
        {
            // Looks up equipment_level + 1 in the stat list. Null means no row exists for the next
            // level.
            this.mNextLevelEquip = SingletonObject<Config>.Get().equipment_stats.FindEquip(this.monster_id, this.equipment_part, this.equipment_level + 1);
        }

        return this.mNextLevelEquip;
    }

    public UnityEngine.Color GetQualityColor()
    {
        if (SingletonObject<ColorMgr>.Get() != null)
        {
            // quality indexes equipColors directly, so it must be within that array's range.
            return SingletonObject<ColorMgr>.Get().equipColors[this.quality];
        }

        // White is the fallback when no ColorMgr instance exists.
        return UnityEngine.Color.white;
    }

    /// <summary>
    /// 根据装备品质获得对应的背景图标
    /// </summary>
    /// <returns></returns>
    public string GetQualitySprite(string prefix)
    {
        // Quality values outside the six named cases fall through to the white sprite. Example:
        // prefix "bg_" with Purple gives "bg_purple".
        EEquipQuality qtype = (EEquipQuality)this.quality;
        if (qtype == EEquipQuality.White)
        {
            return prefix + "white";
        }
        else if (qtype == EEquipQuality.Orange)
        {
            return prefix + "orange";
        }
        else if (qtype == EEquipQuality.Purple)
        {
            return prefix + "purple";
        }
        else if (qtype == EEquipQuality.Red)
        {
            return prefix + "red";
        }
        else if (qtype == EEquipQuality.Green)
        {
            return prefix + "green";
        }
        else if (qtype == EEquipQuality.Blue)
        {
            return prefix + "blue";
        }

        return prefix + "white";
    }

    /// <summary>
    /// Equipment Index to Enum
    /// </summary>
    public EActorEquip GetEquipType()
    {
        return (EActorEquip)this.equipment_part;
    }
}
public class ConfigEquipmentStatList : TConfigList<ConfigEquipmentStat>
{
    public ConfigEquipmentStat FindEquip(int actorID, int partIndex, int level)
    {
        // Key example: actor 12, part 3, level 7 give 120000 + 3000 + 7 = 123007. With part
        // multiplied by 1000 and actor by 10000, keys stay distinct only while part is below 10
        // and level below 1000.
        int uniqueKey = actorID * 10000 + partIndex * 1000 + level;
        return this.Find(uniqueKey);
    }
}
