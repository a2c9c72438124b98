/*
 * Shakes the camera's shake node with the set duration and power whenever this object is enabled,
 * and ends the shake when it is disabled.
 */
using UnityEngine;

public class UIShakeCamera : MonoBehaviour 
{
	public float duration = 1f;
	public float power = 1f;

	void OnEnable()
	{
		if (SingletonObject<CameraCtrl> .Get() != null )
		{
			SingletonObject<CameraCtrl> .Get().nodeShake.BeginShake ( duration, power, true );
		}
	}

	void OnDisable()
	{
        if (SingletonObject<CameraCtrl> .Get() != null )
		{
            SingletonObject<CameraCtrl> .Get().nodeShake.EndShake ();
		}
	}
}
