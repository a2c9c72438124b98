// 关卡内掉落的特殊物品 id（不在背包里，与 Item 表的物品 id 不重叠）
public enum EDropItem
{
    HP = 90001,         // 生命
    AddATK = 90002,     // 加攻击
    AddMaxHP = 90003,   // 加生命上限
}
