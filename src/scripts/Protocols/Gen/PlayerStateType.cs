/*
 * Only Invalid is defined, and 0 is also the enum default.
 */
namespace NetIOLayer
{
    // 玩家在线状态
    public enum PlayerStateType
    {
        Invalid = 0,
    }
}
