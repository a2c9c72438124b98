/*
 * Icon for one position on a role circle. It stores an index, asks the owning circle to map that
 * index to a config id, and shows a lock when no hero with that id is found. Every frame it copies
 * the position of the slot it follows.
 */
using UnityEngine;

public class UIMainPlayerRoleIcon : UIIcon
{
    public UISprite lockSprite;
    public UISprite curSprite;
    UIMainPlayerCircle mCircle;
    int mIndex;
    Transform mFollowSlot;


    public int GetIndex()
    {
        return mIndex;
    }

    /// <summary>
    /// mCircle is assigned first because SetRoleIcon calls IndexToID on it.
    /// </summary>
    public void SetProperty(UIMainPlayerCircle circle, int index, Transform slot)
    {
        mCircle = circle;
        SetFollowSlot(slot);
        SetRoleIcon(index);
    }

    public void SetFollowSlot(Transform slot)
    {
        mFollowSlot = slot;
    }

    public void SetRoleIcon(int index)
    {
        mIndex = index;
        int cfgId = mCircle.IndexToID(index);
        SetRoleCircle(cfgId);
        lockSprite.gameObject.SetActive(SingletonObject<DataCenterHero>.Get().FindHero(cfgId) == null);

        gameObject.name = index.ToString();
    }

    void Update()
    {
        if (mFollowSlot != null)
        {
            transform.position = mFollowSlot.position;
        }
    }

    /// <summary>
    /// Wraps around the circle: with 5 actors, the left of index 0 is 4, and GetRightIndex maps 4
    /// to 0.
    /// </summary>
    public int GetLeftIndex()
    {
        int index = mIndex - 1;
        if(index < 0)
        {
            index = mCircle.GetActorCount() - 1;
        }
        return index;
    }

    public int GetRightIndex()
    {
        int index = mIndex + 1;
        if (index > mCircle.GetActorCount() - 1)
        {
            index = 0;
        }
        return index;
    }

    /// <summary>
    /// Repeats the lock check from SetRoleIcon without resetting the icon or the name.
    /// </summary>
    public void SyncRoleLockState()
    {
        int cfgId = mCircle.IndexToID(mIndex);
        if (SingletonObject<DataCenterHero>.Get().FindHero(cfgId) == null)
        {
            lockSprite.gameObject.SetActive(true);
        }
        else
        {
            lockSprite.gameObject.SetActive(false);
        }
    }
}
