/*
 * Equip upgrade guide: it is ready when the equip function is open and the selected hero's first
 * equip passes its forge check, and done when the LevelUpEquip bit is set. Begin and completion
 * send action points, and completion passes the guide point.
 */
using UnityEngine;

public class UIGuideStartorEquipLevelUp : UIGuideStartor
{
	public override bool IsReady()
	{
		return SingletonObject<DataCenterPlayerInfo>.Get().IsEquipFuncOpened() && this.SelectedHeroHaveForgeEquip();
	}

	public override bool IsCompleted()
	{
		return Util.IsBitSetOpened(NetIOLayer.EGuidePointBit.LevelUpEquip);
	}

	public override void OnBegin()
	{
		Net.Get().SendCG_ActionPoint_Msg(EClientPoint.触发装备引导);
	}

    public override void OnCompleted()
    {
        Net.Get().SendCG_ActionPoint_Msg(EClientPoint.完成装备引导);
        Net.Get().SendCG_PassGuidePoint_Msg(NetIOLayer.EGuidePointBit.LevelUpEquip);
    }

	private bool SelectedHeroHaveForgeEquip()
	{
		return SingletonObject<DataCenterHero>.Get().selectedHero.equips[0].CheckForgeRequirement() == EReturnCode.Success;
	}
}
