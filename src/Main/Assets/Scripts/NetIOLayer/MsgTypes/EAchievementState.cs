/*
 * Achievement states: 0 invalid, then ongoing, done, closed.
 */
namespace NetIOLayer
{
    // 成就状态
    public enum EAchievementState
    {
        Invalid = 0,
        OnGoing = 1,
        Done = 2,
        Closed = 3,
    }
}
