/*
 * Keeps the buff items shown under a UITableSlot and finds items by buff reference for removal and
 * refresh. Any add or remove marks the table as changed. LateUpdate then repositions it at most
 * once per frame, after all of that frame's changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBuffListPanel : MonoBehaviour
{
    public UITableSlot tableSlot;

    private List<UIBuffListItem> mBuffItems = new List<UIBuffListItem>();
    private bool                 mChanged = false;

    public UIBuffListItem CreateBuff(Actor actor, Buff buff)
    {
        // Lists for other actors are capped at six items, and CreateBuff returns null beyond that;
        // the self actor's list has no cap.
        if(!actor.isSelf)
        {
            if (mBuffItems.Count >= 6)
                return null;
        }

        UIBuffListItem item = tableSlot.LoadPrefab<UIBuffListItem>();
        if(item != null)
        {
            item.SetProperty(actor, buff);
            mBuffItems.Add(item);
        }

        mChanged = true;
        return item;
    }

    UIBuffListItem FindBuff(Buff buff)
    {
        foreach(UIBuffListItem item in mBuffItems)
        {
            if(item.GetBuff() == buff)
            {
                return item;
            }
        }
        return null;
    }

    public void DestroyBuff(Buff buff)
    {
        UIBuffListItem item = FindBuff(buff);
        if(item != null)
        {
            // The item leaves the list before its object is destroyed, so later lookups no longer
            // find it.
            mBuffItems.Remove(item);
            ResLoader.DestroyObject(item.gameObject);
            mChanged = true;
        }
    }

    public void Clear()
    {
        mBuffItems.Clear();
        tableSlot.Clear();
    }

    // ComboBuff的layer数可能发生变化
    public void RestartBuff(Actor actor, Buff buff)
    {
        UIBuffListItem item = FindBuff(buff);
        if (item != null)
        {
            item.SetProperty(actor, buff);
        }
    }

    void LateUpdate()
    {
        if(mChanged)
        {
            // 字符串大小可能变化
            mChanged = false;
            tableSlot.Reposition();
        }
    }
}
