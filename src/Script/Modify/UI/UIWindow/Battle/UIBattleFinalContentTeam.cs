/*
 * Collects one entry per player and, in LoadItems, sorts them by value from highest to lowest and
 * loads a row for each. Every row gets its rank so that the rows fade in one after another.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class UIBattleFinalContentTeam : MonoBehaviour
{
	public UITableSlot tableSlot;

	private List <Info> mInfos = new List <Info> ();

	public void AddItem (int id, string name, float value, float maxValue)
	{
		var info = new Info ();
		info.id = id;
		info.name = name;
		info.value = value;
		info.maxValue = maxValue;
		mInfos.Add (info);
	}

	public void LoadItems ()
	{
		// Sorts in descending order: values 50 and 80 put 80 at index 0. Equal values may end up
		// in either order, because List.Sort is not stable.
		mInfos.Sort((first, second) => 
		{
			if (first.value > second.value)
			{
				return -1;
			}
			if (first.value < second.value)
			{
				return 1;
			}
			return 0;
		});
		// Neither mInfos nor the table is cleared, so a second call loads every row again.
		for (int i = 0; i < mInfos.Count; i++)
		{
			Info info = mInfos [i];
			var item = tableSlot.LoadPrefab <UIBattleFinalContentTeamItem>();
			if (item != null)
			{
				item.SetProperty(info.id, info.name, info.value, info.maxValue, i);
			}
		}
	}
	
	private class Info
	{
		public int id = -1;
		public string name = "";
		public float value = 0;
		public float maxValue = 0;
	}
}
