/*
 * Reports completed unconditionally; OnCompleted records an action point and passes the
 * OpenMapLevel guide point.
 */
using UnityEngine;

public class UIGuideStartorSelectLevel : UIGuideStartor
{
	public override bool IsCompleted()
	{
        // 已经实现了，不再强制点关卡了
		return true;
	}

    public override void OnCompleted()
    {
        Net.Get().SendCG_ActionPoint_Msg(EClientRecordPoint.CompleteSelectLevelGuide);
        Net.Get().SendCG_PassGuidePoint_Msg(NetIOLayer.EGuidePointBit.OpenMapLevel);
    }
}
