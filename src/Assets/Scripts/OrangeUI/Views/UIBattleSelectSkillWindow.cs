/*
 * Lets the player choose a skill for one slot of the saved skill selection. Either setup method
 * fills the table with one icon per skill value from 1 to 5 for the selected hero, and records the
 * target as a slot item or a plain index. Icons report clicks through SetSelectedSkill, and OnOK
 * stores and saves the chosen skill.
 */
using UnityEngine;

public class UIBattleSelectSkillWindow : UIWindow
{
    public UILabel nameLabel;
    public UILabel cdLabel;
    public UILabel descLabel;
    public UITableSlot skillSlot;
    /// <summary>
    /// The target slot when the window is opened through SetProperty; null means mFromIndex names
    /// the slot instead.
    /// </summary>
    UIBattleLevelSkillItem mFromSlot;
    UIBattleSelectSkillIcon mSelectedSkill;
    int mFromIndex;

    public void SetProperty(UIBattleLevelSkillItem fromSlot)
    {
        mFromSlot = fromSlot;
        // Removes icons from an earlier opening so that repeated calls do not pile up entries.
        skillSlot.Clear();
        for (int i = 1; i <= 5; ++i)
        {
            UIBattleSelectSkillIcon skill = skillSlot.LoadPrefab<UIBattleSelectSkillIcon>();
            if (skill != null)
            {
                skill.win = this;
                skill.SetProperty(fromSlot, (EActorSkill)i, SingletonObject<DataCenterHero>.Get().selectedHero.actorInfo);
                // An icon for a skill value with no info for this hero is destroyed, so the table
                // keeps only that hero's skills.
                if (skill.skillInfo == null)
                {
                    ResLoader.DestroyObject(skill.gameObject);
                }
            }
        }
    }
    public void SetPropertyFromSkillIndex(int fromIndex, EActorSkill skillIndex)
    {
        mFromIndex = fromIndex;
        // Cleared so that OnOK and the show/hide handlers use mFromIndex rather than a slot from
        // an earlier opening.
        mFromSlot = null;
        skillSlot.Clear();
        for (int i = 1; i <= 5; ++i)
        {
            UIBattleSelectSkillIcon skill = skillSlot.LoadPrefab<UIBattleSelectSkillIcon>();
            if (skill != null)
            {
                skill.win = this;
                skill.SetPropertyFromSkillIndex(skillIndex, (EActorSkill)i, SingletonObject<DataCenterHero>.Get().selectedHero.actorInfo);
                if (skill.skillInfo == null)
                {
                    ResLoader.DestroyObject(skill.gameObject);
                }
            }
        }
    }

    public void SetSelectedSkill(UIBattleSelectSkillIcon skillIcon)
    {
        // Clicking the current icon again, or an icon with no info, changes nothing.
        if (mSelectedSkill == skillIcon || skillIcon.skillInfo == null)
        {
            return;
        }
        if (mSelectedSkill != null)
        {
            mSelectedSkill.selectedBorder.gameObject.SetActive(false);
        }
        mSelectedSkill = skillIcon;
        mSelectedSkill.selectedBorder.gameObject.SetActive(true);
        nameLabel.text = mSelectedSkill.skillInfo.skillName;
        // The cooldown comes from the selected hero by skill index, not from skillInfo.
        cdLabel.text = string.Format("{0}秒", SingletonObject<DataCenterHero>.Get().selectedHero.GetSkillCD(skillIcon.skillIndex));
        descLabel.text = mSelectedSkill.skillInfo.desc;
    }
    public void OnOK()
    {
        if (mFromSlot != null)
        {
            // For example, a source slot whose GetIndex() is 2 writes the chosen skill into
            // selectedSkills[2].
            SingletonObject<DataCenterSelectedSkills>.Get().selectedSkills[mFromSlot.GetIndex()].value = mSelectedSkill.skillIndex;
        }
        else
        {
            SingletonObject<DataCenterSelectedSkills>.Get().selectedSkills[mFromIndex].value = mSelectedSkill.skillIndex;
        }
        SingletonObject<DataCenterSelectedSkills>.Get().SaveSelectedSkills();
        Hide();
    }
    protected override void OnShowFinished()
    {
        base.OnShowFinished();
        if (mFromSlot != null)
        {
            // Highlights the source slot while the window is open; OnHideFinished turns the
            // highlight off.
            mFromSlot.selected.gameObject.SetActive(true);
        }
    }
    protected override void OnHideFinished()
    {
        base.OnHideFinished();
        if (mFromSlot != null)
        {
            mFromSlot.selected.gameObject.SetActive(false);
        }
    }
}
