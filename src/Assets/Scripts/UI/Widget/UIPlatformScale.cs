/*
 * Applies the inspector scale factor in Awake when the configured client device is Android or iOS.
 */
using UnityEngine;



public class UIPlatformScale : MonoBehaviour 
{
	public float scale = 1f;

	void Awake()
	{
		if ( Constant.clientSetting.device == EPlatform.android || Constant.clientSetting.device == EPlatform.ios )
		{
			transform.localScale = Vector3.one * scale;
		}
	}
}
