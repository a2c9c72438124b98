/*
 * Passes Sync on to the progress control, which rebuilds flags and progress.
 */
using UnityEngine;

public class UIBattleLevelProgressWindow : UIWindow
{
    public UIBattleLevelProgressCtrl progressCtrl;

    public void Sync()
    {
        progressCtrl.Sync();
    }
}
