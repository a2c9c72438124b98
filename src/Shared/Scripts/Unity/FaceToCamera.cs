/*
 * Each frame, turns this object so its forward axis points away from the CameraCtrl singleton,
 * whenever that singleton exists.
 */
using UnityEngine;

public class FaceToCamera : MonoBehaviour 
{
    void Start()
    {
    }

	void Update()
    {
        if (SingletonObject<CameraCtrl>.Get() != null)
        {
            Vector3 dir = SingletonObject<CameraCtrl>.Get().transform.position - transform.position;
            dir.Normalize();
            transform.localRotation = Quaternion.identity;
            transform.forward = -dir;
        }
    }
}
