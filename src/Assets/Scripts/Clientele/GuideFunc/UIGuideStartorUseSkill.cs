/*
 * Marks the use-skill guide done when its bit is set and reports completion to the server.
 */
using UnityEngine;


public class UIGuideStartorUseSkill : UIGuideStartor
{
	public override bool IsCompleted()
	{
		return Util.IsBitSetOpened(NetIOLayer.EGuidePointBit.GuideUseSkill);
	}

	public override void OnCompleted()
	{
		Net.Get().SendCG_PassGuidePoint_Msg(NetIOLayer.EGuidePointBit.GuideUseSkill);
	}
}
