/*
 * Payment method codes; only Invalid, 0, is defined.
 */
namespace NetIOLayer
{
    // 支付方式
    public enum EPayType
    {
        Invalid = 0,
    }
}
