/*
 * Numbers chat message kinds: 0 is Invalid and 1 is a team invite.
 */
namespace NetIOLayer
{
    // 聊天消息类型
    public enum EChatMsgType
    {
        Invalid = 0,
        TeamInvite = 1,
    }
}
