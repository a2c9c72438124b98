/*
 * Holds a revive rule row (item, revive count, item cost, share of HP restored, extra buff) read
 * from Chinese-named columns, along with its list type.
 */
using UnityEngine;
using XLua;

/// <summary>
/// 作为xlua export的对象名
/// </summary>
[LuaCallCSharp(GenFlag.No)]
public class ConfigLevelRelive : ConfigRowAutoParse
{
    /*
     * 复活道具		复活次数	道具花费	恢复生命比例	附加buff
     * 12	        3	        1	        0.3	            0
     */
    public int reliveItemID;
    public int reliveCount;
    public int itemCost;
    public float restoreHPPercent;
    public int additionalBuff;

    public override void Parse(CSV csv, int line)
    {
        base.Parse(csv, line);
        csv.GetRowValue(line, "复活道具", out this.reliveItemID, 0);
        csv.GetRowValue(line, "复活次数", out this.reliveCount, 0);
        csv.GetRowValue(line, "道具花费", out this.itemCost, 0);
        // This is the only float column and the only read without a default argument. The sample
        // row above holds 0.3.
        csv.GetRowValue(line, "恢复生命比例", out this.restoreHPPercent);
        csv.GetRowValue(line, "附加buff", out this.additionalBuff, 0);
    }
}

public class ConfigLevelReliveList : TConfigList<ConfigLevelRelive>
{
}
