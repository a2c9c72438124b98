/*
 * Fills the boss info window with the actor's name and up to eight tags, activating one label per
 * tag.
 */
using UnityEngine;

public class UIBattleBossInfoWindow : UIWindow
{
    public UIArtLabel nameModifier;
    public System.Collections.Generic.List<UILabel> tagLabels;
    int tagsMax = 8;

    public void SetProperty(ConfigActor actor)
    {
        nameModifier.SetLabel(actor.name);
        StringList tags = actor.tags;
        // 11 tags show the first 8; 3 tags fill labels 0–2 and leave the others as they were.
        int count = Mathf.Min(tags.variables.Count, tagsMax);
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                tagLabels[i].gameObject.SetActive(true);
                tagLabels[i].text = tags.variables[i].strValue;
            }
        }
    }
}
