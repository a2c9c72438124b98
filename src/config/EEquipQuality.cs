// 装备品质(与quality列的值一致)
public enum EEquipQuality
{
    /// <summary>
    /// Explicit numbers keep each name tied to its stored value.
    /// </summary>
    White = 0,
    Green = 1,
    Blue = 2,
    Purple = 3,
    Orange = 4,
    Red = 5,
}
