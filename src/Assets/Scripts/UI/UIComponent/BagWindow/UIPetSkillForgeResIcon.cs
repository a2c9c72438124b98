/*
 * Extends UIIcon with a single public countLabel field of type UILabelRequirementItem.
 */
using UnityEngine;

public class UIPetSkillForgeResIcon : UIIcon
{
    public UILabelRequirementItem countLabel;
}
