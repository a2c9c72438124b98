/*
 * Uniformly scales this object by the inspector factor once in Awake, on mobile only.
 */
using UnityEngine;

public class UIMobileScale : MonoBehaviour 
{
	public float scale = 1f;

	void Awake()
	{
		if ( Util.IsMobile() )
		{
			transform.localScale = Vector3.one * scale;
		}
	}
}
