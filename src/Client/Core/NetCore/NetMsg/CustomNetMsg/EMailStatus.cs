/*
 * Mail status codes: 0 invalid, then 1 to 3.
 */
namespace NetIOLayer
{
    // 邮件状态
    public enum EMailStatus
    {
        Invalid = 0,
        ReadNotPicked = 1,
        ReadAndPicked = 2,
        Deleted = 3,
    }
}
