/*
 * While the failed-battle content is enabled it loads its camera and deactivates the head bar
 * window. Disabling releases the camera and reactivates the head bar, first checking that the UI
 * singleton still exists.
 */
using UnityEngine;

public class UIBattleFinalContentFailed : UIBattleFinalContentCommon
{
    protected override void OnEnable()
    {
        base.OnEnable();
        LoadCamera(false);
        var ui = SingletonObject<UI>.Get().FindWindow<UIHeadBarWindow>();
        if (ui != null)
        {
            ui.gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        ReleaseCamera();
        if (SingletonObject<UI>.Get() != null)
        {
            var ui = SingletonObject<UI>.Get().FindWindow<UIHeadBarWindow>();
            if (ui != null)
            {
                ui.gameObject.SetActive(true);
            }
        }
    }
}
