/*
 * Climb-tower guide with default readiness: it sends action points when it begins and completes,
 * is done once the BattleTower bit is set, and passes that guide point.
 */
using UnityEngine;

public class UIGuideStartorClimbTower : UIGuideStartor
{
    public override void OnBegin()
    {
        Net.Get().SendCG_ActionPoint_Msg(EClientPoint.触发爬塔引导);
    }

	public override bool IsCompleted()
	{
		return Util.IsBitSetOpened(NetIOLayer.EGuidePointBit.BattleTower);
	}

    public override void OnCompleted()
    {
        
        Net.Get().SendCG_ActionPoint_Msg(EClientRecordPoint.CompleteClimbTower);
        Net.Get().SendCG_PassGuidePoint_Msg(NetIOLayer.EGuidePointBit.BattleTower);
    }

}
