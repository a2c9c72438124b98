/*
 * Stores inventory items keyed by the pair of item ID and expire time, so one item ID can have
 * several stacks with different expiry. SetItem is the write path. For IDs 0 and 1 it also mirrors
 * the count into the player's magicCrystal and magicDiamond values. A positive count creates or
 * updates a stack, a count of zero or less removes it, and every call fires onItemChanged. Lookups
 * scan the keys one by one. GetItemCount and HasEnoughItem read IDs 0 and 1 from the player info
 * rather than from the dictionary.
 */
using System.Collections.Generic;
using NetIOLayer;

public class DataCenterItem : SingletonObject<DataCenterItem>
{
    public ActionWraper onItemChanged = new ActionWraper();
    public Dictionary<KeyValuePair<int, int>/*int id, int expireTime*/, DataItem> itemList = new Dictionary<KeyValuePair<int, int>, DataItem>();

    public void Clear()
    {
        itemList.Clear();
    }

    public void SetItem(int id, int count, int expireTime)
    {
        if (0 == id)
        {
            SingletonObject<DataCenterPlayerInfo>.Get().magicCrystal.value = count;
        }
        else if (1 == id)
        {
            SingletonObject<DataCenterPlayerInfo>.Get().magicDiamond.value = count;
        }

        // IDs 0 and 1 are also stored as stacks here, besides the mirrored currency value.
        DataItem item = FindItem(id, expireTime);

        if (count > 0)
        {
            if (null != item)
            {
                item.count = count;
            }
            else
            {
                item = new DataItem();
                item.Init(id, count, expireTime);
                KeyValuePair<int, int> key = new KeyValuePair<int, int>(id, expireTime);
                itemList[key] = item;
            }
        }
        else
        {
            // A zero count for a stack that does not exist changes nothing, but onItemChanged
            // still fires.
            if (null != item)
            {
                KeyValuePair<int, int> key = new KeyValuePair<int, int>(id, expireTime);
                itemList.Remove(key);
            }
        }

        onItemChanged.Do();
    }

    public DataItem FindItem(int id, int expireTime)
    {
        foreach (var obj in itemList.Keys)
        {
            if (id == obj.Key && expireTime == obj.Value)
            {
                return itemList[obj];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first stack with this ID in dictionary enumeration order, whatever its expire
    /// time.
    /// </summary>
    public DataItem FindItem(int id)
    {
        foreach (var obj in itemList.Keys)
        {
            if (id == obj.Key)
            {
                return itemList[obj];
            }
        }
        return null;
    }

    public int GetItemCount(int id)
    {
        if (0 == id)
        {
            return SingletonObject<DataCenterPlayerInfo>.Get().magicCrystal.value;
        }
        if (1 == id)
        {
            return SingletonObject<DataCenterPlayerInfo>.Get().magicDiamond.value;
        }

        int count = 0;
        foreach (var item in itemList.Keys)
        {
            if (id == item.Key)
            {
                // Sums counts across all expiry stacks, e.g. stacks (5, t1) with count 3 and (5,
                // t2) with count 2 give 5.
                count += itemList[item].count;
            }
        }
        return count;
    }

    /// <summary>
    /// Example: itemId 1, itemNum 10 and a diamond value of 7 fails the first check and returns
    /// LackOfMagicDiamond.
    /// </summary>
    public EResponseCode HasEnoughItem(int itemId, int itemNum)
    {
        if (GetItemCount(itemId) >= itemNum)
        {
            return EResponseCode.Success;
        }
        if (0 == itemId)
        {
            return EResponseCode.LackOfMagicCrystal;
        }
        else if (1 == itemId)
        {
            return EResponseCode.LackOfMagicDiamond;
        }
        else
        {
            return EResponseCode.LackOfMaterial;
        }
    }
}
