/*
 * Turns on the camera's red-blue post effect region while this object is enabled, and stops it
 * when the object is disabled.
 */
using UnityEngine;

public class SceneRedBlue : MonoBehaviour
{
    private void OnEnable()
    {
        SingletonObject<CameraCtrl>.Get().nodePostEffect.GetPostRedBlue().SetRedBlue();
        SingletonObject<CameraCtrl>.Get().nodePostEffect.StartRedBlueRegion();
    }

    private void OnDisable()
    {
        // The camera controller may be absent when disabling, so the stop call is guarded.
        if (SingletonObject<CameraCtrl>.Get() != null)
        {
            SingletonObject<CameraCtrl>.Get().nodePostEffect.StopRedBlueRegion();
        }
    }
}
