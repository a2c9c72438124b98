// 攻击目标自动选择（数值存于 PlayerPrefs "attackTargetSelect"）
public enum ETargetSelect
{
    LastAttackTarget = 0,   // 上次攻击的目标
    Nearest = 1,            // 最近
    HPPercentLowest = 2,    // 血量百分比最低
    HPValueLowest = 3,      // 血量绝对值最低
    Selected = 4,           // 鼠标选中的目标
}
