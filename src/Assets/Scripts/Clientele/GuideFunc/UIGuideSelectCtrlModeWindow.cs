/*
 * Pauses the game while the control-mode choice is shown, stores mouse or keyboard movement in the
 * settings, then hides, which unpauses.
 */
using UnityEngine;

public class UIGuideSelectCtrlModeWindow : UIWindow
{
	override protected void OnShowFinished()
	{
		base.OnShowFinished();
		Util.SetPause(true);
	}

	override protected void OnHideFinished()
	{
		base.OnHideFinished();
		Util.SetPause(false);
	}

	public void OnSelectMouse()
	{
		SingletonObject<DataCenterSetting>.Get().SetMoveMouseCtrl(true);
		this.Hide();
	}

	public void OnSelectKeyboard()
	{
		SingletonObject<DataCenterSetting>.Get().SetMoveMouseCtrl(false);
		this.Hide();
	}
}
