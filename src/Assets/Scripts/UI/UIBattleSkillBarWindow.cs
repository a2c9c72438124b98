/*
 * Builds and drives the battle skill bar. Each time the window finishes showing, it destroys the
 * old icons and creates one icon per skill the local actor carries, placed in the slot that
 * matches the skill's list position. The icons live in mSkills. The cooldown, shortcut-key and
 * freeze-state methods pass calls on to them, matched by skill type or by skill ID. The auto-fight
 * toggle mirrors a flag in DataCenterBattle: Start reads it once and OnAutoFight writes it back.
 */
using System.Collections.Generic;
using NetIOLayer;
using UnityEngine;

public class UIBattleSkillBarWindow : UIWindow
{
    public UIToggle autoFight;
    public Transform[] slots;
    public GameObject prefab;

    /// <summary>
    /// Filled only by AddSkill and emptied only by ClearSkills, so it holds the icons built by the
    /// most recent OnShowFinished.
    /// </summary>
    private List<UIBattleSkillBarIcon> mSkills = new List<UIBattleSkillBarIcon>();

    protected override void Start()
    {
        base.Start();
        autoFight.value = SingletonObject<DataCenterBattle>.Get().autoFight.value;
    }

    public void EnterCD(EActorSkill index, float leftTime, float maxTime)
    {
        foreach (UIBattleSkillBarIcon icon in mSkills)
        {
            if (icon.GetSkillType() == index)
            {
                icon.EnterCD(leftTime, maxTime);
                // Only the first icon with this skill type enters cooldown; any later icon with
                // the same type is left untouched.
                return;
            }
        }
    }

    public void ResetCD(int skillID)
    {
        foreach (UIBattleSkillBarIcon icon in mSkills)
        {
            // Unlike EnterCD, this matches on skill ID and does not stop early, so every icon with
            // the ID is reset.
            if (icon.GetSkillID() == skillID)
            {
                icon.ResetSkillCD();
            }
        }
    }

    protected override void OnShowFinished()
    {
        base.OnShowFinished();

        // Clearing first keeps repeated shows from stacking duplicate icons in the slots.
        ClearSkills();
        Actor selfActor = SingletonObject<ActorMgr>.Get().selfActor;
        if (selfActor != null)
        {
            var skillList = selfActor.GetCarrySkillList();
            if (skillList != null)
            {
                // The loop position i picks the slot, so the Nth carried skill goes into slots[N].
                // A skill whose config lookup returns null leaves its slot empty, and the rest
                // keep their own positions. slots needs at least as many entries as the carried
                // list.
                for (int i = 0; i < skillList.Count; i++)
                {
                    var skill = skillList[i];
                    // skill_index is both the key for the config lookup and, cast to EActorSkill,
                    // the type that EnterCD later matches.
                    int index = (int)skill.skill_index;
                    ConfigSkill skillInfo = selfActor.actorInfo.GetSkillInfo(index);
                    if (skillInfo != null)
                    {
                        int id = skillInfo.skillID;
                        AddSkill((EActorSkill)index, id, i);
                    }
                }
            }
        }
    }

    public void OnAutoFight()
    {
        SingletonObject<DataCenterBattle>.Get().autoFight.value = autoFight.value;
    }

    private void AddSkill(EActorSkill skillIndex, int id, int index)
    {
        UIBattleSkillBarIcon icon = ResLoader.LoadInstance<UIBattleSkillBarIcon>(prefab, slots[index]);
        // If instantiation fails, nothing is tracked and that slot stays empty.
        if (icon != null)
        {
            icon.SetProperty(this, skillIndex, id, index);
            mSkills.Add(icon);
        }
    }

    private void ClearSkills()
    {
        foreach (UIBattleSkillBarIcon icon in mSkills)
        {
            ResLoader.DestroyObject(icon.gameObject);
        }
        mSkills.Clear();
    }

    public void SyncShortKey()
    {
        if (mSkills != null)
        {
            foreach (UIBattleSkillBarIcon icon in mSkills)
            {
                if (icon != null)
                {
                    icon.SyncShortKey();
                }
            }
        }
    }

    public async void OnFirePressed()
    {
        Actor selectedActor = SingletonObject<ActorSelectionMgr>.Get().GetSelectedActor();
        // With no selection, it looks for the nearest enemy within 100 units of the local actor,
        // selects it and attacks it; if none is found, nothing happens. With a selection, it
        // spawns an effect under that actor instead.
        if (selectedActor == null)
        {
            Actor nearestActor = SingletonObject<ActorMgr>.Get().FindNearestEnemy(SingletonObject<ActorMgr>.Get().selfActor, 100.0f, false);
            if (nearestActor != null)
            {
                SingletonObject<ActorSelectionMgr>.Get().SetSelectecActor(nearestActor);
                SingletonObject<ActorController>.Get().OnAttack(nearestActor);
            }
        }
        else
        {
            // The effect is parented to the actor captured before the await, even if the selection
            // changes while the load runs.
            GameObject aoeGO = await ResLoader.LoadFromAllAsync("Prefabs", "eff_bxz", selectedActor.transform);
            if (aoeGO != null)
            {
                aoeGO.transform.localScale = Vector3.one * 1.5f;
            }
        }
    }

    public void SyncFreezeSkillState()
    {
        foreach (UIBattleSkillBarIcon icon in mSkills)
        {
            icon.SyncFreezeSkillState();
        }
    }
}
