/*
 * Resource icon that adds a requirement label for counts.
 */
using UnityEngine;

public class UIMainEquipForgeResIcon : UIIcon
{
    public UILabelRequirementItem countLabel;
}
