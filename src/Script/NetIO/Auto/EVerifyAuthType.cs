/*
 * Values 1 to 5 name what a verification is for; 0 is Invalid.
 */
namespace NetIOLayer
{
    // 长连接鉴权类型
    public enum EVerifyAuthType
    {
        Invalid = 0,
        EnterMatch = 1,
        CreateTeam = 2,
        JoinTeam = 3,
        PullTeam = 4,
        ChatSystem = 5,
    }
}
