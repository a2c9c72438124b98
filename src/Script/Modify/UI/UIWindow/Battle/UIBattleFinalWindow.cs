/*
 * Enables camera blur while the window is shown and disables it on hide, skipping both when there
 * is no CameraCtrl. Depth is assigned across all child panels.
 */
using PathologicalGames;
using UnityEngine;

public class UIBattleFinalWindow : UIWindow
{
    protected override void OnShowFinished()
    {
        base.OnShowFinished();
        if (SingletonObject<CameraCtrl>.Get() != null)
        {
            SingletonObject<CameraCtrl>.Get().nodePostEffect.SetBlurEnabled(true, true);
        }
    }

    protected override void OnHideFinished()
    {
        base.OnHideFinished();
        if (SingletonObject<CameraCtrl>.Get() != null)
        {
            SingletonObject<CameraCtrl>.Get().nodePostEffect.SetBlurEnabled(false, true);
        }
    }

    public override void SetDepth(ref int depth)
    {
        // Only active child panels are found, because GetComponentsInChildren skips inactive
        // objects by default.
        UIPanel[] childPanels = gameObject.GetComponentsInChildren<UIPanel>();
        base.SetDepth(ref depth, childPanels);
    }
}
