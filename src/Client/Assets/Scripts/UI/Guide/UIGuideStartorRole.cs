/*
 * Role-switch guide: it is ready once the avatar function is open and there are at least two
 * heroes, and done when the SwitchRole bit is set. Action points are sent on begin and on
 * completion.
 */
using UnityEngine;

public class UIGuideStartorRole : UIGuideStartor
{
	public override bool IsReady()
	{
		return SingletonObject<DataCenterHero>.Get().IsAvatarFuncOpened() && SingletonObject<DataCenterHero>.Get().heroList.Count > 1;
	}

	public override bool IsCompleted()
	{
		return Util.IsBitSetOpened(NetIOLayer.EGuidePointBit.SwitchRole);
	}

	public override void OnBegin()
	{
		Net.Get().SendCG_ActionPoint_Msg(EClientPoint.触发切换角色引导);
	}

    public override void OnCompleted()
    {
        Net.Get().SendCG_ActionPoint_Msg(EClientPoint.完成切换角色引导);
        Net.Get().SendCG_PassGuidePoint_Msg(NetIOLayer.EGuidePointBit.SwitchRole);
    }
}
