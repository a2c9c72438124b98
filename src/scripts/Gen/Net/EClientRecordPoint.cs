// 客户端记录点(上报服务器的行为ID)
public enum EClientRecordPoint
{
    /// <summary>
    /// Numbering starts at 1, so the default value 0 names no point.
    /// </summary>
    EnterGuideLevel1 = 1,
    EnterGuideLevel2 = 2,
    EnterGuideLevel3 = 3,
    EnterGuideLevel4 = 4,
    CompleteChangeSkillGuide = 5,
    CompleteSelectLevelGuide = 6,
    CompleteClimbTower = 7,
    StoreOpenFromLobby = 8,
    StoreOpenFromFailedRelive = 9,
}
