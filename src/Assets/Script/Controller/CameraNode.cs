/*
 * Base for camera behaviours, which look up the CameraCtrl on the same object in Awake.
 */
using UnityEngine;

public class CameraNode : MonoBehaviour
{
    [HideInInspector]
    public CameraCtrl cameraCtrl;

    protected virtual void Awake()
    {
        cameraCtrl = GetComponent<CameraCtrl>();        
    }
}
