/*
 * Shows an item's icon with a count label. The label is written even when the item is null, and
 * then shows only the surrounding text. Most setters pass fixed text to go before the count.
 */
using UnityEngine;

public class UIItemIcon : UIIcon {

	public UILabel countLabel;

	public void SetItem(DataItem item) {
		SetItemWithString(item, "", "");
	}

	public void SetItemWithDiscount(DataItem item, int discountPrice)
	{
		if (item != null)
		{
			SetItem(item.item);
		}
		// With count 3 and discountPrice 2, the label reads "[s]3[/s] 2": the count is struck
		// through and the discounted value follows it.
		countLabel.text = string.Format("[s]{0}[/s] {1}", item != null ? item.count.ToString() : "", discountPrice);
	}

	public void SetItemWithXChar(DataItem item)
	{
		SetItemWithString(item, "x", "");
	}

	public void SetItemWithMinusChar(DataItem item)
	{
		SetItemWithString(item, "-", "");
	}

	public void SetItemWithString(DataItem item, string prevString, string afterString)
	{
		if (item != null) {
			SetItem (item.item);
		}
		countLabel.text = string.Format ("{0}{1}{2}", prevString, item != null ? item.count.ToString() : "", afterString);
	}
}
