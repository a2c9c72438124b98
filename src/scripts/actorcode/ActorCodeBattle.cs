/*
 * ActorCodeBattle keeps an actor's combat state: which camps count as enemies, the monster's alert
 * target, one SkillRuntimeInfo per skill slot, the time of the last attack, and the ropes it uses
 * or is held by. SelfUseSkill works out a target actor and position from the selection, the
 * direction setting and the skill joystick, then hands them to AttackTarget. AttackTarget stores
 * the runtime info and either releases the skill at once or switches the animator's skill flag
 * through SetCurSkillType. The drop methods load scene items and hit effects asynchronously and
 * place them in load callbacks.
 */
using UnityEngine;
using NetIOLayer;
using System.Collections.Generic;

public class ActorCodeBattle : ActorCode {
    private HashSet<int> mEnemyCamps = new HashSet<int>();
    private Actor mAlertTarget = null;
    private float mBattleTime = 0;
    /// <summary>
    /// Slots are indexed by the integer value of an EActorSkill, so only skills whose value is 0 to
    /// 9 fit; a slot stays null until AttackTarget first fills it.
    /// </summary>
    private SkillRuntimeInfo[] mSkillRuntimeInfos = new SkillRuntimeInfo[10];
    private int mHitSender = 0;
    /// <summary>
    /// Maps an effect prefab to the last Time.time it was spawned, so PlayDropHitBodyEffect can
    /// throttle each prefab on its own.
    /// </summary>
    private Dictionary<GameObject, float> mDropHitBodyEffectTimeList = new Dictionary<GameObject, float>();
    private BulletComponentRope usingRope = null;
    private BulletComponentRope mControlledByRope = null;

    public SkillRuntimeInfo GetSkillRuntimeInfo(EActorState state)
    {
        EActorSkill skill = Util.ActorStateToSkill(state);
        if (skill != EActorSkill.Null)
        {
            int index = (int)skill;
            return mSkillRuntimeInfos[index];
        }
        return null;
    }

    public void LoadEnemyCamps(List<int> enemy_camp)
    {
        foreach (int camp in enemy_camp)
            this.mEnemyCamps.Add(camp);
    }

    public void AddEnemyCamps(int camp)
    {
        this.mEnemyCamps.Add(camp);
    }

    public bool IsEnemy(Actor other)
    {
        // Without a server connection every actor, null included, counts as an enemy.
        if (Net.Get().IsServerConnected() == false)
            return true;

        return (other != null) && (this.mEnemyCamps.Contains(other.GetCamp()));
    }

    public bool IsActive()
    {
        return !actor.isDied && this.actor.IsVisible() && !this.actor.IsTrap();
    }

    public bool IsAttackable(Actor attacker)
    {
        return this.actor != attacker && this.IsActive() && this.IsEnemy(attacker);
    }

	public void Update()
    {
        if (actor.IsMonster())
        {
            // A monster turns to face its alert target only while alive and not already moving, so
            // pathing keeps control of its facing.
            if (!actor.isDied && mAlertTarget != null && !actor.motion.IsRunning())
            {
                actor.TurnToTargetActor(mAlertTarget);
            }
        }
    }

    public Actor GetAlertTarget()
    {
        return this.mAlertTarget;
    }

	public void SetAlertTarget(Actor target)
    {
        if ( target != null  )
        {
            this.mAlertTarget = target;
            actor.nodeUI.SetAlertMsg("警戒");            
        }
        else  
        {
            this.mAlertTarget = null;
            actor.nodeUI.ClearAlertMsg();
        }
    }

    public bool IsTargetOurRange(Actor target)
    {
        ConfigSkill skill = actor.actorInfo.GetSkillInfo(EActorSkill.Skill0);
        // Returns true when the target is out of reach: farther than Skill0's range, or the
        // current weapon cannot hit it. At exactly the range (range 5, distance 5) this returns
        // false, while IsTargetInRange with scale 1 also returns false because it uses >=.
        if (Util.VecDis(actor.GetPos(), target.GetPos()) > (float)(skill.range * 1.0) ||
            (actor.nodeWeaponMgr.curWeapon != null && !actor.nodeWeaponMgr.curWeapon.IsTargetAttackable(target)))
        {
            return true;
        }
        return false;
    }

    public bool IsTargetInRange(Actor target,float scale)
    {
        ConfigSkill skill = actor.actorInfo.GetSkillInfo(EActorSkill.Skill0);
        if (Util.VecDis(actor.GetPos(), target.GetPos()) >= (float)(skill.range * scale) ||
            (actor.nodeWeaponMgr.curWeapon != null && actor.nodeWeaponMgr.curWeapon.IsTargetAttackable(target) == false))
        {
            return false;
        }
        return true;
    }

    public Actor GetAttackTarget(EActorState state)
    {
        SkillRuntimeInfo info = GetSkillRuntimeInfo(state);
        if (info != null)
        {
            return info.targetActor;
        }
        return null;
    }

    public void ClearAttackTarget(Actor actor)
    {
        // Walks every slot, because the same actor may be the target of several skills.
        foreach (SkillRuntimeInfo info in mSkillRuntimeInfos)
        {
            if (info != null && info.targetActor == actor)
            {
                info.targetActor = null;
            }
        }
    }

    ////////////////////////////////////////////////////////////////////////////////

    public bool IsNeedStop()
    {
        if (actor.IsMonster())
        {
            // A monster must stop unless its current skill's config has a nonzero moveRelease; a
            // missing config also means stop.
            ConfigSkill skill = actor.actorInfo.GetSkillInfo(actor.curSkillType);
            return (skill == null || skill.moveRelease == 0);
        }
        else
        {
            // Other actors may keep moving only for Skill1 to Skill4 and Skill6; Skill0, Skill5
            // and Null stop them.
            return !(actor.curSkillType == EActorSkill.Skill1 ||
                actor.curSkillType == EActorSkill.Skill2 ||
                actor.curSkillType == EActorSkill.Skill3 ||
                actor.curSkillType == EActorSkill.Skill4 ||
                actor.curSkillType == EActorSkill.Skill6);
        }
    }

    public void SetCurSkillType(EActorSkill value)
    {
        // The animator bool is named after the enum member, and the old one is cleared first, so
        // this method leaves at most one skill bool true.
        if (actor.curSkillType != EActorSkill.Null)
        {
            actor.nodeModel.animator.SetBool(actor.curSkillType.ToString(), false);
        }
        actor.curSkillType = value;
        if (actor.curSkillType != EActorSkill.Null)
        {
            actor.nodeModel.animator.SetBool(actor.curSkillType.ToString(), true);
        }
    }

    public bool IsBattleMode()
    {
        // Battle mode lasts 10 seconds after the last AttackTarget, and 0 means no attack yet: an
        // attack at 100s keeps it true until just before 110s.
        return this.mBattleTime > 0 && Time.time - mBattleTime < 10.0f;
    }

    public void AttackTarget(Actor target, EActorSkill skill, Vector3 targetPos)
    {
        mBattleTime = Time.time;

        var info = new SkillRuntimeInfo();
        info.Init(actor, target, targetPos);
        info.skillIndex = skill;
        // A new info object replaces whatever the slot held, so the earlier target for this skill
        // is dropped.
        mSkillRuntimeInfos[(int)skill] = info;
        var skillInfo = actor.actorInfo.GetSkillInfo(skill);
        // A direct-release skill fires its state trigger and OnSelfUseSkill immediately and leaves
        // no skill flag set; any other skill waits on the animator flag.
        if (skillInfo != null && skillInfo.isReleaseDirect)
        {
            actor.nodeModel.TriggerEvent(Util.ActorSkillToState(skill));
            actor.OnSelfUseSkill(info);
            SetCurSkillType(EActorSkill.Null);
        }
        else
        {
            SetCurSkillType(skill);
        }

        if (actor.isSelf)
        {
            actor.PlaySentence("攻击");
        }
    }

    public void SelfUseSkill(EActorSkill index)
    {
        // Only the locally controlled actor picks its own targets here.
        if (!actor.isSelf)
        {
            return;
        }
        var skillInfo = actor.actorInfo.GetSkillInfo(index);
        if (skillInfo != null)
        {
            // pos
            Actor targetActor = null;
            Vector3 targetPos = Vector3.zero;
            targetActor = SingletonObject<ActorSelectionMgr>.Get().GetSelectedActor();
            // Skill0 keeps the selected actor and a zero position; other skills take their
            // position from the direction setting below.
            if (index != EActorSkill.Skill0)
            {
                var skillDirCtrl = SingletonObject<DataCenterSetting>.Get().skillDirSelect.value;
                if (skillDirCtrl == ESkillDirSelect.TargetPos)
                {
                    if (targetActor == null)
                    {
                        targetPos = actor.GetFrontPos();
                    }
                    else
                    {
                        targetPos = targetActor.GetPos();
                    }
                }
                else if (skillDirCtrl == ESkillDirSelect.FrontPos)
                {
                    targetPos = actor.GetFrontPos();
                    targetActor = null;
                }
                else if (skillDirCtrl == ESkillDirSelect.TerrainPos)
                {
                    targetPos = SingletonObject<ActorController>.Get().GetTerrainHitPoint();
                    targetActor = null;
                }
                bool movedWithSkill = false;
                float skillMove = actor.property.GetSkillMoveDistance(index);
                // A nonzero move distance puts the target position that far along the facing from
                // the actor to the aim point, with negative values going backward. Actor at
                // (0,0,0), aim (10,0,0), move 3 gives (3,0,0); move -3 gives (-3,0,0). If the aim
                // equals the actor's position, the normalized direction is zero and the target
                // stays on the actor.
                if (skillMove > 0 || skillMove < 0)
                {
                    movedWithSkill = true;
                    if (SingletonObject<DataCenterBattle>.Get().useSkillJoyStickModified == true)
                        targetPos = SingletonObject<DataCenterBattle>.Get().skillJoyStickPoint;

                    Vector3 forward = (targetPos - actor.GetPos()).normalized;
                    targetPos = actor.GetPos() + forward * skillMove;
                }
                else if (!skillInfo.isReleaseDirect)
                {
                    actor.TurnToTargetPos(targetPos);
                }

                if(movedWithSkill == false)
                {
                    // Without a skill move, a joystick aim overrides the chosen position and drops
                    // the target actor.
                    if (SingletonObject<DataCenterBattle>.Get().useSkillJoyStickModified == true)
                    {
                        targetPos = SingletonObject<DataCenterBattle>.Get().skillJoyStickPoint;
                        actor.TurnToTargetPos(targetPos);
                        targetActor = null;
                    }
                }
            }

            AttackTarget(targetActor, index, targetPos);
        }
    }

    public void SetHitSender(int id)
    {
        this.mHitSender = id;
    }

    public bool IsHitSender()
    {
        // True when this is the local actor, or when the recorded hit sender matches the local
        // actor's global ID.
        return actor.isSelf || 
            (
            (SingletonObject<ActorMgr>.Get().selfActor != null) && 
            (mHitSender == SingletonObject<ActorMgr>.Get().selfActor.GetGlobalID())
            );
    }

    public void DropItems(Actor owner, List<ItemUnit> itemList)
    {
        bool isBossDrop = actor.nodeModel.GetIsBossDrop();
        float dropRange = actor.nodeModel.GetDropRange();
        int multipleTime = actor.nodeModel.GetDropDuplicate();
        float dropDelay = actor.nodeModel.GetDropDelay();
        Vector3 center = actor.GetPos();

        for (int i = 0; i < itemList.Count; i++)
        {
            ItemUnit itemUnit = itemList[i];
            // Each unit drops item_num times, and each of those repeats multipleTime + 1 times:
            // item_num 2 with duplicate 1 gives 4 drops.
            for (int j = 0; j < itemUnit.item_num; j++)
            {
                ConfigItem itemInfo = SingletonObject<Config>.Get().Item.Find(itemUnit.item_id);
                for (int c = 0; c < multipleTime + 1; c++)
                {
                    DropSingleItem(owner, itemInfo, center, dropRange, isBossDrop, dropDelay);
                }
            }
        }
        actor.nodeModel.SetDropEffects();
    }

    private void DropSingleItem(Actor owner, ConfigItem itemInfo, Vector3 dropCenter, float dropRange, bool isBossItem, float dropDelay)
    {
        if (itemInfo != null)
        {
            // Items whose ID is not found in the config are skipped. In the callback, the model
            // starts at the actor's position at load time and moves to a random point within range
            // of the center captured at call time.
            ResLoader.LoadFromAllAsync<SceneObjectDropItem>("DropModel", itemInfo.DropModel, (SceneObjectDropItem dropModel) =>
            {
            	dropModel.transform.position = actor.GetPos();
            	dropModel.SetProperty(owner, Util.RandPos(dropCenter, dropRange), isBossItem, dropDelay, false);
            });
        }
    }
    public void DropHitEffectList(Actor owner)
    {
        // The integer Random.Range excludes its upper bound, so this spawns 4 to 7 effects.
        int effctNumber = UnityEngine.Random.Range(4, 8);
        for (int i = 0; i < effctNumber; i++)
        {
            DropHitEffect(owner, false);
        }
    }
    public void DropHitEffect(Actor owner, bool around)
    {
        float dropRange = actor.nodeModel.GetDropRange();
        ResLoader.LoadFromAllAsync<SceneObjectDropItem>("DropModel/", "HitDropEffect", (SceneObjectDropItem dropModel) =>
        {
            dropModel.transform.position = actor.GetPos();
            // With around set, effects scatter around the actor; otherwise GetHitDropPos throws
            // them away from the attacker.
            dropModel.SetProperty(owner, around? Util.RandPos(actor.GetPos(), dropRange):GetHitDropPos(owner.GetPos(), actor.GetPos(), dropRange), false, 0, true);
            Util.ResetParticle(dropModel.gameObject);
        });
    }

    private Vector3 GetHitDropPos(Vector3 attacker, Vector3 target,float r)
    {
        // The attacker-to-target direction is flattened to the ground plane, and the drop lands
        // within 3 units of a point 6 units beyond the target. Attacker (0,0,0) and target (2,0,0)
        // give a center of (8,0,0); if both share x and z, the direction is zero and the center is
        // the target itself.
        var forward = target - attacker;
        forward.y = 0;
        forward.Normalize();
        return Util.RandPos(target + forward * 6f, 3f);
    }

    /// <summary>
    /// usingRope is the rope this actor fires, and mControlledByRope is a rope pulling this actor;
    /// they are tracked separately.
    /// </summary>
    public void SetUsingRope(BulletComponentRope rope)
    {
        usingRope = rope;
    }
    public BulletComponentRope GetUsingRope()
    {
        return usingRope;
    }
    public void SetControlledByRope(BulletComponentRope rope)
    {
        mControlledByRope = rope;
    }
    public bool IsControlledByRope()
    {
        return mControlledByRope != null;
    }

    public void PlayDropHitBodyEffect(GameObject prefab, Vector3 pos)
    {
        GameObject effect = null;
        // Each prefab may spawn at most once per 0.3 seconds: after a spawn at 5.0s, calls before
        // 5.3s return without spawning.
        if (mDropHitBodyEffectTimeList.ContainsKey(prefab))
        {
            float time = mDropHitBodyEffectTimeList[prefab];
            if (Time.time - time < 0.3)
            {
                return;
            }
        }
        effect = ResLoader.LoadInstance(prefab, ResLoader.DefaultSlot());

        if (effect != null)
        {
            effect.transform.Reset();
            effect.transform.position = pos;
            // The time is recorded only after a successful load, so a failed load does not start
            // the cooldown.
            mDropHitBodyEffectTimeList[prefab] = Time.time;
        }
    }
}
