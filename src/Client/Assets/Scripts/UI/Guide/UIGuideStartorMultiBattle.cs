/*
 * Multi-battle guide: it is done once level 106 is passed or the MultiBattle bit is set.
 * Completion turns on the level window's guideNode if that window is open, then sends an action
 * point and passes the guide point.
 */
using UnityEngine;

public class UIGuideStartorMultiBattle : UIGuideStartor
{

	public override bool IsCompleted()
	{
		return SingletonObject<DataCenterLevel>.Get().passLevelList.Contains(106) 
            || Util.IsBitSetOpened(NetIOLayer.EGuidePointBit.MultiBattle);
	}

	public override void OnBegin()
	{
		Net.Get().SendCG_ActionPoint_Msg(EClientPoint.触发多人狩猎引导);
	}

	public override void OnCompleted()
	{
		var levelWindow = SingletonObject<UI>.Get().FindWindow<UIBattleLevelWindow>();
		if (levelWindow != null)
		{
			levelWindow.guideNode.SetActive(true);
        }

		Net.Get().SendCG_ActionPoint_Msg(EClientPoint.完成多人狩猎引导);
		Net.Get().SendCG_PassGuidePoint_Msg(NetIOLayer.EGuidePointBit.MultiBattle);
	}
}
