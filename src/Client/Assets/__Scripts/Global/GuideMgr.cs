/*
 * Tracks one active guide starter while the player's level is below 50. Each LateUpdate drops the
 * current starter once it reports completion. It then checks UI for the top starter, but only when
 * there is no current starter or the current one has no anchor. Finally it refreshes the current
 * starter's anchors.
 */
using UnityEngine;
using NetIOLayer;

public class GuideMgr : SingletonObject<GuideMgr>
{
    UIGuideStartor mCurGuideStartor;

    public bool IsGuiding()
    {
        return mCurGuideStartor != null;
    }

    public void OnTopWindow(UIWindow topWindow)
    {
    }
    
    void UpdateNextGuideStartor()
    {
        if (UI.Get() != null)
        {
            if (mCurGuideStartor == null || mCurGuideStartor.GetCurAnchor() == null)
            {
                UIGuideStartor tmpStartor = UI.Get().FindTopGuideStartor();
                if (tmpStartor != null)
                {
                    // A new starter replaces the current one only when its anchorType is lower.
                    // OnBegin runs once, on the switch.
                    if (mCurGuideStartor == null || tmpStartor.anchorType < mCurGuideStartor.anchorType)
                    {
                        mCurGuideStartor = tmpStartor;
                        if (mCurGuideStartor != null)
                        {
                            mCurGuideStartor.OnBegin();
                        }
                    }
                }
            }
        }
    }

    void LateUpdate()
    {
        if (DataCenterPlayerInfo.Get().playerLevel.value < 50)
        {
            if (mCurGuideStartor != null && mCurGuideStartor.IsCompleted())
            {
                mCurGuideStartor = null;
            }

            UpdateNextGuideStartor();
            if (mCurGuideStartor != null)
            {
                mCurGuideStartor.UpdateAnchorList();
            }
        }
    }
}
