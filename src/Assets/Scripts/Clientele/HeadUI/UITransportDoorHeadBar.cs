/*
 * Binds a bar to a transport door: it follows the door's head slot and shows the icon of the
 * door's buff when configured.
 */
using UnityEngine;

/// <summary>
/// 传送门头上的UI
/// </summary>
public class UITransportDoorHeadBar : UIHeadBar
{

	public UIIcon icon;

	private SceneTriggerTransportDoor mDoor = null;

	public void SetProperty(SceneTriggerTransportDoor door)
	{
		this.mDoor = door;
		mSlot = door.headUISlot;
		ConfigBuff buffInfo = SingletonObject<Config>.Get().Buff.Find(door.GetBuffID());
		if (buffInfo != null)
		{
			this.icon.SetBuff(buffInfo);
		}
	}
}
