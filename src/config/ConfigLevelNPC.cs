/*
 * Holds a level NPC row read from Chinese-named columns. Its building-type text is mapped to
 * ENPCType, which then decides whether the NPC controls itself and whether it has more than one
 * state.
 */
using UnityEngine;

/// <summary>
/// 配置
/// </summary>
public class ConfigLevelNPC : ConfigRowAutoParse
{
    public int monster_id;

    /// <summary>
    /// 如果>0，表示障碍物多大范围。<0表示范围自动计算，==0 表示NPC靠边
    /// </summary>
    public int block_move_radius;
    public int block_bullet_radius;

    /// <summary>
    /// 玩家和NPC发生互动的条件，由W,A,S,D 及其组合组成
    /// </summary>
    public string interaction_type;
    
    /// <summary>
    /// NPC 和玩家接近到什么程度可以发生互动
    /// </summary>
    public int interaction_dist;

    /// <summary>
    /// NPC 的类型，由CS程序控制
    /// </summary>
    public string npc_type;

    /// <summary>
    /// 参数1，
    /// </summary>
    public int param1;

    /// <summary>
    /// 参数2，
    /// </summary>
    public int param2;

    /// <summary>
    /// 参数3，
    /// </summary>
    public int param3;

    public override void Parse(CSV csv, int line)
    {
        base.Parse(csv, line);

        // The id column is read again after the base parse and replaces whatever value it set.
        // Numeric columns default to 0.
        csv.GetRowValue(line, "id", out this.id, 0);
        csv.GetRowValue(line, "monster_id", out this.monster_id, 0);
        csv.GetRowValue(line, "阻碍移动半径", out this.block_move_radius, 0);
        csv.GetRowValue(line, "阻碍子弹半径", out this.block_bullet_radius, 0);
        csv.GetRowValue(line, "互动方式", out this.interaction_type);
        csv.GetRowValue(line, "互动距离", out this.interaction_dist, 0);
        csv.GetRowValue(line, "建筑类型", out this.npc_type);
        csv.GetRowValue(line, "参数1", out this.param1, 0);
        csv.GetRowValue(line, "参数2", out this.param2, 0);
        csv.GetRowValue(line, "参数3", out this.param3, 0);
    }

    public ENPCType GetNPCType()
    {
        // Matches six building-type texts exactly. Any other text, including empty or null, gives
        // ENPCType.None.
        switch (npc_type)
        {
            case "机关开关":
                return ENPCType.Switch;
            case "机关障碍":
                return ENPCType.Obstacle;
            case "商人":
                return ENPCType.Shop;
            case "雕像":
                return ENPCType.Statue;
            case "宝箱":
                return ENPCType.Treasure;
            case "献祭建筑":
                return ENPCType.Sacrifice;
        }

        return ENPCType.None;
    }

    public bool IsSelfControlled()
    {
        // Every type except Obstacle counts as self-controlled, including None.
        ENPCType type = this.GetNPCType();
        if (type == ENPCType.Obstacle)
        {
            return false;
        }

        return true;
    }

    public bool HasMultipleState()
    {
        // Only Switch NPCs have multiple states.
        ENPCType type = this.GetNPCType();
        if (type == ENPCType.Switch)
        {
            return true;
        }

        return false;
    }
}

public class ConfigLevelNPCList : TConfigList<ConfigLevelNPC>
{
};
