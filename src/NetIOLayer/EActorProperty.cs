// 角色属性：DataHero 属性修改器数组（float[12]）的下标
public enum EActorProperty
{
    Atk,                    // 攻击
    HP,                     // 生命
    Defence,                // 防御
    Critical,               // 暴击
    Dodge,                  // 闪避
    AtkSpeed,               // 攻速
    Speed,                  // 移速
    DecDamagePercent,       // 减伤率
    CriticalPercent,        // 暴击率
    CriticalEffect,         // 暴击效果
    DodgePercent,           // 闪避率
    CDTimeChangePercent,    // 冷却时间变化率
}
