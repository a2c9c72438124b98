// monster_stats 表的 monster_type 取值
public enum ETemplateMonsterType
{
    PlayerHero = 1,     // 玩家角色
}
