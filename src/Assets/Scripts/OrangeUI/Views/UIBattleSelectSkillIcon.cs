/*
 * Shows one selectable skill in a battle skill picker. It loads the skill's config, marks the
 * skill as used when a slot already holds it, and reports hover or click to the owning window.
 * That window must be assigned to win before either setup method runs.
 */
using UnityEngine;

public class UIBattleSelectSkillIcon : UIIcon
{
    public UIWidget selectedBorder;
    public UIWidget used;
    [HideInInspector]
    public UIBattleSelectSkillWindow win;
    [HideInInspector]
    public EActorSkill skillIndex;
    [HideInInspector]
    public ConfigSkill skillInfo;
    UIBattleLevelSkillItem mFromSkillSlot;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps one hover handler per enable, so a
    /// reused icon doesn't stack duplicate handlers.
    /// </summary>
    void OnEnable()
    {
        onHoverIn += OnIconHoverIn;
    }
    void OnDisable()
    {
        onHoverIn -= OnIconHoverIn;
    }

    public void SetProperty(UIBattleLevelSkillItem fromSkillSlot, EActorSkill index, ConfigActor actorInfo)
    {
        mFromSkillSlot = fromSkillSlot;
        skillIndex = index;
        skillInfo = actorInfo.GetSkillInfo(skillIndex);
        if (skillInfo != null)
        {
            name = skillInfo.id.ToString();
            SetSkill(skillInfo);
        }

        // The slot's own current skill counts as used but is preselected, so the picker opens
        // focused on it.
        if (fromSkillSlot.GetSkillIndex() == index)
        {
            win.SetSelectedSkill(this);
            used.gameObject.SetActive(true);
        }
        else
        {
            bool exist = SingletonObject<DataCenterSelectedSkills>.Get().IsSkillSelected(index);
            used.gameObject.SetActive(exist);
        }
    }
    public void SetPropertyFromSkillIndex(EActorSkill thisSkillIndex, EActorSkill index, ConfigActor actorInfo)
    {
        skillIndex = index;
        skillInfo = actorInfo.GetSkillInfo(skillIndex);
        if (skillInfo != null)
        {
            name = skillInfo.id.ToString();
            SetSkill(skillInfo);
        }
        bool exist = SingletonObject<DataCenterSelectedSkills>.Get().IsSkillSelected(index);
        used.gameObject.SetActive(exist);
        if (thisSkillIndex == index)
        {
            win.SetSelectedSkill(this);
        }
    }
    void OnIconHoverIn()
    {
        win.SetSelectedSkill(this);
    }
    public void OnIconClick()
    {
        // Used skills, including the slot's current one, ignore clicks, so a click never assigns a
        // skill that is already taken.
        if (used.gameObject.activeSelf)
        {
            return;
        }
        win.SetSelectedSkill(this);
        win.OnOK();
    }
}
