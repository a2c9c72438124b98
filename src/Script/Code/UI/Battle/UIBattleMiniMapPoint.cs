/*
 * Keeps one minimap marker on its actor, moving it in each LateUpdate through the window's
 * world-to-map conversion.
 */
using UnityEngine;

public class UIBattleMiniMapPoint : MonoBehaviour
{
    private UIBattleMiniMapWindow mWin;
    private Actor mActor;
    public void SetProperty(UIBattleMiniMapWindow win, Actor actor)
    {
        mWin = win;
        mActor = actor;
    }

    private void LateUpdate()
    {
        if (mActor != null)
        {
            transform.localPosition = mWin.WorldPosToLocalPos(mActor.GetPos());
        }
    }
}
