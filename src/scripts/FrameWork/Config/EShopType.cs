// 商店类型
public enum EShopType
{
    /// <summary>
    /// Null is 0, so it is the default of an unset value.
    /// </summary>
    Null = 0,
    Coin = 1,
    MagicDiamond = 2,
    Bundle = 3,
    Character = 4,
    Icon = 5,
    Pet = 6,
    Resource = 7,
}
