/*
 * Formats a required NPC item as colored text and picks the current amount by item id. The HP id
 * uses the player's current HP, ordinary items use the backpack count, and the attack and max-HP
 * bonus ids show no current amount at all. Colors come from this component's inspector fields, not
 * from the shared color manager.
 */
using UnityEngine;

public class UILabelRequirementNPCItem : MonoBehaviour 
{
    public UILabel label;

    public Color defaultColor;

    public Color inSufficientColor;

    public Color sufficientColor;

    public void SetNPCItem(int id, int count)
    {
        if (label != null)
        {
            if (id == (int)EDropItem.HP)
            {
                var selfActor = SingletonObject<ActorMgr>.Get().selfActor;
                // With no self actor, the HP case leaves the label text as it was.
                if (selfActor != null)
                {
                    var curCount = selfActor.curHP.value;
                    var needCount = count;
                    var color = curCount >= needCount
                        ? sufficientColor
                        : inSufficientColor;
                    label.text =
                        string.Format("[{0}]{1}[-][{2}]/{3}[-]", Util.ColorToHex(color), curCount,
                            Util.ColorToHex(defaultColor), needCount);
                }
            }
            else if (id==(int)EDropItem.AddATK||id == (int)EDropItem.AddMaxHP)
            {
                // Bonus ids show only the count in the default color, e.g. count 3 gives "x3".
                label.text = string.Format("[{0}]{1}[-]", Util.ColorToHex(defaultColor),"x"+count);
            }
            else
            {
                var backpackItems = SingletonObject<DataCenterItem>.Get();
                var curCount = backpackItems.GetItemCount(id);
                var needCount = count;
                var color = curCount >= needCount
                    ? sufficientColor
                    : inSufficientColor;
                label.text =
                    string.Format("[{0}]{1}[-][{2}]/{3}[-]", Util.ColorToHex(color), curCount,
                        Util.ColorToHex(defaultColor), needCount);
            }
            
        }
    }
}
