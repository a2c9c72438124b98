/*
 * Numbers chat channels 1 to 5, with 0 as Invalid.
 */
namespace NetIOLayer
{
    // 聊天频道
    public enum EChatChannel
    {
        Invalid = 0,
        World = 1,
        Team = 2,
        Private = 3,
        System = 4,
        Fight = 5,
    }
}
