/*
 * Hunter-ticket guide: it is done when the HunterTicket bit is set, and completion only passes
 * that guide point.
 */
using UnityEngine;

public class UIGuideStartorHunterTicket : UIGuideStartor
{
	public override bool IsCompleted()
	{
		return Util.IsBitSetOpened(NetIOLayer.EGuidePointBit.HunterTicket);
	}

    public override void OnCompleted()
    {
        Net.Get().SendCG_PassGuidePoint_Msg(NetIOLayer.EGuidePointBit.HunterTicket);
    }
}
