/*
 * Shows an actor's icon through the base icon setup and turns the danger marker on only for boss
 * actors.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBattleLevelIcon : UIIcon
{
	public UISprite SpriteDanger;
	public UISprite SpriteFirstPassReward;
	public UISprite SpriteDoneFirstPassReward;

	public void SetProperty(ConfigActor actorInfo) 
	{
		SetActor(actorInfo);
		SpriteDanger.gameObject.SetActive(actorInfo.IsBoss());
	}
}
