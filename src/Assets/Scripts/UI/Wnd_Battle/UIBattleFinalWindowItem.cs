/*
 * Shows one reward entry: it finds the item's config by id, applies it to the icon when found, and
 * always shows the count.
 */
using UnityEngine;

public class UIBattleFinalWindowItem : UIIcon
{
    public UILabel labelCount;
    public GameObject effect;

    public void SetProperty(int id, int count)
    {
        ConfigItem item = SingletonObject<Config>.Get().Item.Find(id);

        if(item != null)
        {
            SetItem(item);
        }
        
        labelCount.text = count.ToString();
    }
}
