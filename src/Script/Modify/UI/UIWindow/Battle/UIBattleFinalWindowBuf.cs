/*
 * Shows a buff's icon from its config entry and its layer count. An unknown id leaves the icon as
 * it was but still sets the count.
 */
using PathologicalGames;
using UnityEngine;

public class UIBattleFinalWindowBuf : UIIcon
{
	public UILabel labelCount;
	public GameObject effect;

	public void SetProperty(int id, int layer)
	{
		var configInfo = SingletonObject<Config>.Get().Buff.Find(id);
		if (configInfo != null)
		{
			SetBuff(configInfo);
		}
		labelCount.text = layer.ToString();
	}
}
