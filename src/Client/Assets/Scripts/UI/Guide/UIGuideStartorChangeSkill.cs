/*
 * Switch-skill guide: it is ready once level 101 is in the passed list and done once the
 * SwitchSkill bit is set; completion records an action point and passes that guide point.
 */
using UnityEngine;
using System;

public class UIGuideStartorChangeSkill : UIGuideStartor
{

	public override bool IsReady()
	{
		return SingletonObject<DataCenterLevel>.Get().passLevelList.Contains(101);
	}

	public override bool IsCompleted()
	{
		return Util.IsBitSetOpened(NetIOLayer.EGuidePointBit.SwitchSkill);
	}

    public override void OnCompleted()
    {
        Net.Get().SendCG_ActionPoint_Msg(EClientRecordPoint.CompleteChangeSkillGuide);
		Net.Get().SendCG_PassGuidePoint_Msg(NetIOLayer.EGuidePointBit.SwitchSkill);
    }
}
