// 技能施放方向（数值存于 PlayerPrefs "skillDirSelect"）
public enum ESkillDirSelect
{
    MousePos = 0,           // 鼠标位置
    FrontPos = 1,           // 正前方
    TargetPos = 2,          // 目标位置
    TerrainPos = 3,         // 地面点
}
