// 关卡 NPC 类型（ConfigLevelNPC.GetNPCType）
public enum ENPCType
{
    None,
    Switch,         // 开关
    Obstacle,       // 障碍
    Shop,           // 商店
    Statue,         // 雕像
    Treasure,       // 宝箱
    Sacrifice,      // 祭坛
}
