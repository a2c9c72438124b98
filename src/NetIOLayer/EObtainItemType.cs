/*
 * Numbers ways of obtaining an item; so far only Invalid, value 0, is defined.
 */
namespace NetIOLayer
{
    // 道具获得途径
    public enum EObtainItemType
    {
        Invalid = 0,
    }
}
