/*
 * Names bit positions 0 to 13; a member's flag mask is 1 << value, e.g. SwitchSkill (4) gives 16.
 */
namespace NetIOLayer
{
    // 引导位(玩家引导bitset中的位序号, 0-31)
    public enum EGuidePointBit
    {
        PassGuideLevel = 0,
        FirstTimeQuitMultiMatch = 1,
        FirstTimeClimbTower = 2,
        GameStartingMovie = 3,
        SwitchSkill = 4,
        BattleTower = 5,
        LevelUpEquip = 6,
        HunterTicket = 7,
        MultiBattle = 8,
        SwitchRole = 9,
        OpenMapLevel = 10,
        LevelUpSkill = 11,
        GuideUseSkill = 12,
        InitialNickName = 13,
    }
}
