/// <summary>
/// Holds one shop row read from config data, keyed by GoodsId, and derives meaning from its fields:
/// the numeric ShopType maps to an EShopType, and the first Goods entry decides whether the row is
/// a monthly card and which reward name and player expiry field apply. The monthly-card lookups
/// index the first good with no count check, so they expect IsMonthlyCard to have returned true.
/// </summary>
public class ConfigShop : ConfigRowAutoParse
{
    public int GoodsId;
    public string Name         = "";
    public string Picture      = "";
    public string Desc         = "";
    public int Money;
    public int Price;
    public int LimitedBuyTimes;
    public int ShopType;
    public int hide;
    public int WeeklyDisplay;
    public float PriceOff;
    public int RechargeBitIndex;
    public float OriginalPrice;

    public ConfigMaterialList Goods         = new ConfigMaterialList();
    public ConfigMaterialList FirstBuyGiveGift   = new ConfigMaterialList();
    public ConfigMaterialList NormalBuyGiveGift = new ConfigMaterialList();
    public string LimitedBuyTimesReset = "";

    public override int GetKeyID()
    {
        return GoodsId;
    }

    public DataItem GetFirstGoodAsDataItem()
    {
        // Returns null both when Goods is empty and when Init leaves item null, so a non-null
        // result always has a resolved item.
        if (Goods.values.Count > 0)
        {
            DataItem dataItem = new DataItem();
            dataItem.Init(Goods.values[0].itemID, Goods.values[0].itemCount);

            if (dataItem.item != null)
            {
                return dataItem;
            }
        }

        return null;
    }
    public EShopType GetShopType()
    {
        // Only values 0 to 6 map to a shop type; for example, 7 or -1 falls to EShopType.Null.
        switch (ShopType)
        {
            case 0: return EShopType.Coin;
            case 1: return EShopType.MagicDiamond;
            case 2: return EShopType.Bundle;
            case 3: return EShopType.Character;
            case 4: return EShopType.Icon;
            case 5: return EShopType.Pet;
            case 6: return EShopType.Resource;
            default: return EShopType.Null;
        }
    }
    public bool IsCharacter()
    {
        return GetShopType() == EShopType.Character;
    }
    public bool IsMonthlyCard()
    {
        if (Goods.values.Count > 0)
        {
            // Only the first good is checked, so a card id later in the list does not count.
            if (Goods.values[0].itemID == 40 || Goods.values[0].itemID == 41)
            {
                return true;
            }
        }

        return false;
    }
    public string GetMonthlyCardRewardName()
    {
        string name = "";
        // Ids other than 40 and 41 give an empty name; an empty Goods list throws here.
        if (Goods.values[0].itemID == 40)
        {
            name = "MonthCard1Reward";
        }
        else if (Goods.values[0].itemID == 41)
        {
            name = "MonthCard2Reward";
        }

        return name;
    }
    public int GetMonthlyCardExpireTime()
    {
        // Id 40 reads the first card's expiry and 41 the second; any other id returns 0.
        if (Goods.values[0].itemID == 40)
        {
            return SingletonObject<DataCenterPlayerInfo>.Get().hallData.value.month_card1_expired;
        }
        else if (Goods.values[0].itemID == 41)
        {
            return SingletonObject<DataCenterPlayerInfo>.Get().hallData.value.month_card2_expired;
        }

        return 0;
    }
}

public class ConfigShopList : TConfigList<ConfigShop>
{
}
