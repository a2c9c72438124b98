/*
 * Keeps the scene's live drop items and transport doors, so gameplay code can collect, clear or
 * prune drops in bulk and count doors. Drop items enter through AddDropItem, called from
 * SceneObjectDropItem.SetProperty. They leave the list when they are collected, cleared or their
 * actor is removed.
 */
using System.Collections.Generic;
using UnityEngine;

// 负责管理SceneObject
public class SceneObjectMgr : SingletonObject<SceneObjectMgr>
{
    List<SceneObjectDropItem> mDropItems = new List<SceneObjectDropItem>();
    List<SceneObjectDropItem> mDropItemWaitingRemove = new List<SceneObjectDropItem>();
    List<SceneTriggerTransportDoor> mTransportDoorList = new List<SceneTriggerTransportDoor>();

    public void AddTransportDoor(SceneTriggerTransportDoor door)
    {
        mTransportDoorList.Add(door);
    }

    public int GetTransportDoorCount()
    {
        return mTransportDoorList.Count;
    }

    public void AddDropItem(SceneObjectDropItem item)
    {
        mDropItems.Add(item);
    }

    public void DelayCollectDropItems(float delayTime)
    {
        // Invoke calls CollectDropItems by name after delayTime seconds of scaled time.
        Invoke("CollectDropItems", delayTime);
    }

    public void CollectDropItems()
    {
        foreach (SceneObjectDropItem item in mDropItems)
        {
            if (item != null)
            {
                item.Collect();
            }
        }

        // Collected items leave the list at once, but each keeps running its own collect flight
        // and destroys itself.
        mDropItems.Clear();
    }

    public void ClearAllDropItem()
    {
        foreach (SceneObjectDropItem item in mDropItems)
        {
            if (item != null)
            {
                ResLoader.DestroyObject(item.gameObject);
            }
        }

        mDropItems.Clear();
    }

    public void OnActorRemoved(Actor actor)
    {
        // Matches are gathered into a second list first, because removing from mDropItems while
        // enumerating it would throw.
        mDropItemWaitingRemove.Clear();

        foreach (SceneObjectDropItem item in mDropItems)
        {
            if (item.targetActor == actor)
            {
                mDropItemWaitingRemove.Add(item);
            }
        }

        foreach (SceneObjectDropItem item in mDropItemWaitingRemove)
        {
            mDropItems.Remove(item);
            ResLoader.DestroyObject(item.gameObject);
        }
    }
}
