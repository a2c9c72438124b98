/*
 * Holds one inventory entry, made of id, count, optional expiry and obtain type, and resolves the
 * item's config row from the id at Init.
 */
using NetIOLayer;
using UnityEngine;

public class DataItem
{
    public int id;
    public int count;
    public int expireTime;
    public EObtainItemType obtainType;
    public ConfigItem item;

    public void Init(int _id, int _count)
    {
        id = _id;
        count = _count;

        item = SingletonObject<Config>.Get().Item.Find(_id);
    }

    /// <summary>
    /// The two-argument overload leaves expireTime unchanged; this one also sets it.
    /// </summary>
    public void Init(int _id, int _count, int _expireTime)
    {
        id = _id;
        count = _count;
        expireTime = _expireTime;

        item = SingletonObject<Config>.Get().Item.Find(_id);
    }

    public void SetObtainItemType(EObtainItemType type)
    {
        obtainType = type;
    }
}
