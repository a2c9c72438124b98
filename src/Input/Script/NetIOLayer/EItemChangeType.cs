/*
 * Item change type codes; only Invalid, 0, is defined.
 */
namespace NetIOLayer
{
    // 道具变化类型
    public enum EItemChangeType
    {
        Invalid = 0,
    }
}
