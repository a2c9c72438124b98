/*
 * Extends the common result content with a level-reward table and ties the camera to this object.
 * The camera loads with the victory pose on enable and is destroyed on disable.
 */
using NetIOLayer;
using PathologicalGames;
using UnityEngine;

public class UIBattleFinalContentSuccess : UIBattleFinalContentCommon
{
	public UITableSlot tableLevelItem;
	
	/// <summary>
	/// Loads immediately, unlike AddItem, which defers loading to the coroutine.
	/// </summary>
	public void AddLevelItem(int id, int count)
	{
		var item = tableLevelItem.LoadPrefab<UIBattleFinalWindowItem>();
		if (item != null)
		{
			item.SetProperty(id, count);
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		LoadCamera(true);
	}

	private void OnDisable()
	{
		ReleaseCamera();
	}
}
