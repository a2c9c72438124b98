/*
 * Caches the shop's goods list and raises onShopListChanged whenever the whole list or a single
 * item is replaced.
 */
using UnityEngine;
using NetIOLayer;
using System.Collections.Generic;

public class DataCenterShop : SingletonObject<DataCenterShop>
{
    public ActionWraper onShopListChanged = new ActionWraper();
    public ShopList shopList = new ShopList();

    public void SetShopList(ShopList s)
    {
        shopList = s;
        onShopListChanged.Do();
    }

    /// <summary>
    /// Scans the list in order, skips null entries and returns the first unit with this goods id,
    /// or null if none matches.
    /// </summary>
    public ShopUnit GetGoodInfo(int id)
    {
        foreach (ShopUnit unit in shopList.data)
        {
            if (unit == null)
            {
                continue;
            }

            if (unit.goods_id == id)
            {
                return unit;
            }
        }

        return null;
    }

    /// <summary>
    /// Replaces an item by goods id: the old entry is removed and the new one is appended, so an
    /// updated item moves to the end of the list.
    /// </summary>
    public void SetGoodInfo(ShopUnit shopInfo)
    {
        if (shopList == null)
        {
            return;
        }

        ShopUnit tmp = GetGoodInfo(shopInfo.goods_id);
        if (tmp != null)
        {
            shopList.data.Remove(tmp);
        }

        shopList.data.Add(shopInfo);
        onShopListChanged.Do();
    }
}
