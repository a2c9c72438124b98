/*
 * Adds an inspector-set maxCount field to UITableSlot.
 */
using UnityEngine;

public class UIBattleFinalTableSlot : UITableSlot
{
	public int maxCount;
}
