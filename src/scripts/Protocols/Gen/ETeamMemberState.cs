/*
 * Team member states; Invalid is 0, the default of an unset value.
 */
namespace NetIOLayer
{
    // 队员状态
    public enum ETeamMemberState
    {
        Invalid = 0,
        Standby = 1,
    }
}
