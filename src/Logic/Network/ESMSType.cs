/*
 * Text message type codes; only Invalid, 0, is defined.
 */
namespace NetIOLayer
{
    // 短信类型
    public enum ESMSType
    {
        Invalid = 0,
    }
}
