/*
 * Mission states, with the same 0 to 3 codes as achievement states.
 */
namespace NetIOLayer
{
    // 任务状态
    public enum EMissionState
    {
        Invalid = 0,
        OnGoing = 1,
        Done = 2,
        Closed = 3,
    }
}
