/*
 * Comparison method codes; only Invalid, 0, is defined.
 */
namespace NetIOLayer
{
    // 比较方式
    public enum ECompareMethod
    {
        Invalid = 0,
    }
}
