/*
 * Keeps the registry of live actors: it builds them from config and loaded model assets, tracks
 * the player-controlled self actor, answers lookup and targeting queries, and tears actors down.
 * Creation adds actors to mActors, and bosses also to BossMgr; display-only actors are built but
 * never registered. Removal has two phases: RemoveActor notifies other systems and queues the
 * actor, and LateUpdate later destroys it and drops it from mActors, so loops over mActors can
 * call RemoveActor without changing the list mid-iteration. Targeting helpers scan the whole list
 * on each call, and level switches and obstacles are driven through the NPC config on each actor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Threading.Tasks;

public class ActorMgr : SingletonObject<ActorMgr>
{
    /// <summary>
    /// Every actor created through CreateActor, in creation order; all the find helpers scan it
    /// linearly.
    /// </summary>
    private List<Actor> mActors = new List<Actor>();

    /// <summary>
    /// Player-controlled actor; CreateSelf sets it, and it is cleared by DoRemoveActors when that
    /// actor is destroyed, or by Clear.
    /// </summary>
    private Actor mSelfActor;

    /// <summary>
    /// Actors marked by RemoveActor that stay in mActors until the next DoRemoveActors; a set, so a
    /// repeated removal queues the actor only once.
    /// </summary>
    private HashSet<Actor> mActorsWaitingRemove = new HashSet<Actor>();

    /// <summary>
    /// Returns the internal list itself, so any change the caller makes alters the registry.
    /// </summary>
    public List<Actor> GetActorList()
    {
        return mActors;
    }

    /// <summary>
    /// Acts only on entering pause (cur true): each living actor stops moving and drops its current
    /// skill.
    /// </summary>
    public void OnPaused(bool prev, bool cur)
    {
        if (cur)
        {
            foreach (Actor actor in mActors)
            {
                if (!actor.isDied)
                {
                    if (actor.motion != null)
                    {
                        actor.motion.StopMove();
                    }
                    actor.SetCurSkillType(EActorSkill.Null);
                }
            }
        }
    }

    /// <summary>
    /// Forgets all actors without calling OnRemoved or destroying their GameObjects.
    /// </summary>
    public void Clear()
    {
        mActors.Clear();
        mActorsWaitingRemove.Clear();
        mSelfActor = null;
    }

    public Actor selfActor => mSelfActor;

    /// <summary>
    /// Overwrites mSelfActor even when creation fails and returns null; on success the actor is
    /// flagged as self, gets a move controller and a behaviour tree, and the camera follows it if a
    /// CameraCtrl exists.
    /// </summary>
    public async Task<Actor> CreateSelf(int id)
    {
        mSelfActor = await CreateActor(id);
        if (mSelfActor != null)
        {
            mSelfActor.isSelf = true;
            mSelfActor.AddMoveController();
            mSelfActor.LoadBehaviourTree();
            mSelfActor.nodeUI.OnSelfCreated();
            if (SingletonObject<CameraCtrl>.Get() != null)
            {
                SingletonObject<CameraCtrl>.Get().SetFollowPlayer(mSelfActor);
            }
        }
        return mSelfActor;
    }

    /// <summary>
    /// Callback form for callers that cannot await; cb receives null when the config or the model
    /// is missing.
    /// </summary>
    public async void CreateActor(int id, Action<Actor> cb)
    {
        var actor = await CreateActor(id);
        if (cb != null)
        {
            cb(actor);
        }
        return;
    }

    /// <summary>
    /// Looks up the config by id, loads the default skin's model and builds the actor; returns null
    /// and registers nothing if the config or the model is missing.
    /// </summary>
    public async Task<Actor> CreateActor(int id)
    {
        Actor result = null;
        ConfigActor config = SingletonObject<Config>.Get().monster_stats.Find(id);
        if (config != null)
        {
            string model = config.GetDefaultSkin().model;
            string resDir = "Actors";
            // A model name with an underscore gets a nested folder named after its prefix, e.g.
            // ab_c loads from Actors/ab/ab_c; without an underscore it loads from Actors.
            int typeSplitPosition = model.IndexOf('_');
            if (typeSplitPosition != -1)
            {
                resDir = "Actors/" + model.Substring(0, typeSplitPosition) + "/" + model;
            }
            ActorNodeModel actorModel = await ResLoader.LoadFromAllAsync<ActorNodeModel>(resDir, model, ResLoader.DefaultSlot());
            if (actorModel != null)
            {
                result = actorModel.CreateActor(config, false);
            }
            else
            {
                Debug.LogError("Model lost:" + config.GetDefaultSkin().model);
            }
        }
        // Only actors that were built get registered, and bosses also go to BossMgr so that
        // DoRemoveActors can unregister them.
        if (result != null)
        {
            if (result.IsBoss())
            {
                SingletonObject<BossMgr>.Get().AddBoss(result);
            }
            mActors.Add(result);
        }
        return result;
    }

    /// <summary>
    /// Builds a display-only copy from the display model under
    /// ActorsDisplay/&lt;name&gt;/&lt;name&gt;; it is never added to mActors, so lookups and
    /// removal here do not see it.
    /// </summary>
    public async Task<Actor> CreateActorDisplay(int id)
    {
        Actor result = null;
        ConfigActor config = SingletonObject<Config>.Get().monster_stats.Find(id);
        if (config != null)
        {
            string displayModel = config.GetDefaultSkin().display_model;
            ActorNodeModel actorModel = await ResLoader.LoadFromAllAsync<ActorNodeModel>("ActorsDisplay", displayModel + "/" + displayModel, ResLoader.DefaultSlot());
            if (actorModel != null)
            {
                result = actorModel.CreateActor(config, true);
            }
            else
            {
                Debug.LogError("Display Model lost:" + config.GetDefaultSkin().display_model);
            }
        }
        return result;
    }

    /// <summary>
    /// Synchronous variant keyed by skin id: the skin supplies both the monster config id and its
    /// own display model, so non-default skins can be shown; returns null if any step fails.
    /// </summary>
    public Actor CreateActorDisplayBySkinID(int skinID)
    {
        Actor result = null;
        ConfigSkin skin = SingletonObject<Config>.Get().skin.FindSkinBySkinID(skinID);
        if (skin == null)
        {
            return null;
        }
        ConfigActor config = SingletonObject<Config>.Get().monster_stats.Find(skin.monster_id);
        if (config == null)
        {
            return null;
        }
        string displayModel = skin.display_model;
        ActorNodeModel actorModel = ResLoader.LoadFromAll<ActorNodeModel>("ActorsDisplay", displayModel + "/" + displayModel);
        if (actorModel != null)
        {
            result = actorModel.CreateActor(config, true);
        }
        else
        {
            Debug.LogError("Display Model lost:" + skin.display_model);
        }
        return result;
    }

    /// <summary>
    /// First phase of removal: the actor is notified and queued, every other actor stops alerting
    /// on or attacking it, and its network message receiver is dropped. mActors is not touched, so
    /// this may be called inside a loop over mActors.
    /// </summary>
    public void RemoveActor(Actor actor)
    {
        if (actor != null)
        {
            actor.OnRemoved();
            mActorsWaitingRemove.Add(actor);
            foreach (Actor other in mActors)
            {
                if (other.GetAlertTarget() == actor)
                {
                    other.SetAlertTarget(null);
                }
                other.ClearAttackTarget(actor);
            }
            if (SingletonObject<ActorNetMsgReceiverMgr>.Get() != null)
            {
                SingletonObject<ActorNetMsgReceiverMgr>.Get().OnActorRemoved(actor);
            }
        }
    }

    /// <summary>
    /// Runs both phases at once; DoRemoveActors edits mActors, so this must not be called while
    /// iterating that list.
    /// </summary>
    public void RemoveActorImmediate(Actor actor)
    {
        RemoveActor(actor);
        DoRemoveActors();
    }

    /// <summary>
    /// Second phase, run every LateUpdate: for each queued actor it clears the self reference,
    /// unregisters the actor from the boss, scene object and selection managers, destroys its
    /// GameObject and removes it from mActors.
    /// </summary>
    private void DoRemoveActors()
    {
        if (mActorsWaitingRemove.Count > 0)
        {
            foreach (Actor actor in mActorsWaitingRemove)
            {
                if (actor == mSelfActor)
                {
                    mSelfActor = null;
                }
                if (actor.IsBoss())
                {
                    SingletonObject<BossMgr>.Get().RemoveBoss(actor);
                }
                if (SingletonObject<SceneObjectMgr>.Get() != null && actor.IsPlayerOrRobot())
                {
                    SingletonObject<SceneObjectMgr>.Get().OnActorRemoved(actor);
                }
                if (SingletonObject<ActorSelectionMgr>.Get() != null)
                {
                    SingletonObject<ActorSelectionMgr>.Get().OnActorRemoved(actor);
                }
                ResLoader.DestroyObject(actor.gameObject);
                mActors.Remove(actor);
            }
            mActorsWaitingRemove.Clear();
        }
    }

    /// <summary>
    /// True when a selected actor lies farther away than the self actor's Skill0 range; requires
    /// selfActor to be set.
    /// </summary>
    private bool IsSelectedActorOutRange()
    {
        Actor selectedActor = SingletonObject<ActorSelectionMgr>.Get().GetSelectedActor();
        if (selectedActor != null)
        {
            ConfigSkill skillInfo = selfActor.actorInfo.GetSkillInfo(EActorSkill.Skill0);
            float distance = Util.VecDis(selfActor.GetPos(), selectedActor.GetPos());
            if (distance > skillInfo.range * 1f)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Auto-fight reach equals the self actor's Skill0 range.
    /// </summary>
    public float GetSelfAutoFightRange()
    {
        return selfActor.actorInfo.GetSkillInfo(EActorSkill.Skill0).range * 1f;
    }

    public Actor FindSelfNearestEnemy()
    {
        // Uses the wall check, so targets behind walls are ignored.
        return FindNearestEnemy(selfActor, GetSelfAutoFightRange(), true);
    }

    /// <summary>
    /// Picks the self actor's next target from the attack target setting; HP modes that find
    /// nothing, and Selected mode with a missing, inactive or out-of-range selection, fall back to
    /// the nearest enemy, which may be null.
    /// </summary>
    public Actor SelfAfterMoveSelectTarget()
    {
        ETargetSelect targetSelect = SingletonObject<DataCenterSetting>.Get().attackTargetSelect.value;
        if (targetSelect == ETargetSelect.Selected)
        {
            if (SingletonObject<ActorSelectionMgr>.Get().GetSelectedActor() != null && SingletonObject<ActorSelectionMgr>.Get().GetSelectedActor().IsActive() && !IsSelectedActorOutRange())
            {
                return SingletonObject<ActorSelectionMgr>.Get().GetSelectedActor();
            }
        }
        else
        {
            if (targetSelect == ETargetSelect.Nearest)
            {
                return FindSelfNearestEnemy();
            }
            if (targetSelect == ETargetSelect.HPPercentLowest)
            {
                Actor lowestHPPercentEnemy = FindHPPercentLowestEnemy(selfActor, selfActor.GetPos(), GetSelfAutoFightRange());
                if (lowestHPPercentEnemy != null)
                {
                    return lowestHPPercentEnemy;
                }
            }
            else if (targetSelect == ETargetSelect.HPValueLowest)
            {
                Actor lowestHPEnemy = FindHPLowestEnemy(selfActor, selfActor.GetPos(), GetSelfAutoFightRange());
                if (lowestHPEnemy != null)
                {
                    return lowestHPEnemy;
                }
            }
        }
        return FindSelfNearestEnemy();
    }

    private void Update()
    {
        // Runs only every 10th frame and only while a self actor exists, refreshing visibility for
        // the self actor and for robots that have a move controller.
        if (Time.frameCount % 10 == 0 && mSelfActor != null)
        {
            foreach (Actor actor in mActors)
            {
                if (actor.isSelf || (actor.IsRobot() && actor.HaveMoveController()))
                {
                    actor.UpdateVisibility();
                }
            }
        }
    }

    /// <summary>
    /// Deferred removals run once per frame, after every Update has run.
    /// </summary>
    private void LateUpdate()
    {
        DoRemoveActors();
    }

    /// <summary>
    /// Queues only monsters that are hostile to the self actor; they disappear at the next
    /// LateUpdate.
    /// </summary>
    public void RemoveAllMonster()
    {
        foreach (Actor actor in mActors)
        {
            if (actor != null && actor.IsMonster() && actor.IsEnemy(selfActor))
            {
                RemoveActor(actor);
            }
        }
    }

    /// <summary>
    /// Linear search by global id; an actor queued for removal is still found until LateUpdate.
    /// </summary>
    public Actor FindActor(int globalID)
    {
        foreach (Actor actor in mActors)
        {
            if (actor.GetGlobalID() == globalID)
            {
                return actor;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first monster in creation order, whether or not it is dead or hostile.
    /// </summary>
    public Actor FindAMonster()
    {
        foreach (Actor actor in mActors)
        {
            if (actor.IsMonster())
            {
                return actor;
            }
        }
        return null;
    }

    public Actor FindNearestEnemy(Actor center, float range, bool collideWall)
    {
        return FindNearestEnemy(center, center.GetPos(), range, collideWall);
    }

    /// <summary>
    /// A candidate must be an enemy of center, alive, not a trap, visible and strictly within
    /// range. The wall test runs only after a candidate beats the current best, so a nearer enemy
    /// behind a wall is skipped without blocking a farther one in line of sight.
    /// </summary>
    public Actor FindNearestEnemy(Actor center, Vector3 centerPos, float range, bool collideWall)
    {
        Actor result = null;
        float nearestDistance = float.MaxValue;
        foreach (Actor actor in mActors)
        {
            float distance = Util.VecDis(centerPos, actor.GetPos());
            if (center != actor && actor.IsEnemy(center))
            {
                if (distance < range && !actor.isDied && !actor.IsTrap() && actor.IsVisible())
                {
                    if (result == null || distance < nearestDistance)
                    {
                        if (!collideWall || !UtilPhy.IsCollideWall(centerPos, actor.GetPos()))
                        {
                            result = actor;
                            nearestDistance = distance;
                        }
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Chooses the attackable actor in range with the smallest HP percent; the comparison is
    /// strict, so a tie keeps the earlier actor in mActors. There is no wall or visibility check
    /// here.
    /// </summary>
    public Actor FindHPPercentLowestEnemy(Actor center, Vector3 centerPos, float range)
    {
        Actor result = null;
        float lowestHPPercent = float.MaxValue;
        foreach (Actor actor in mActors)
        {
            float distance = Util.VecDis(centerPos, actor.GetPos());
            if (center != actor && actor.IsAttackable(center) && distance < range)
            {
                if (result == null || actor.GetHPPercent() < lowestHPPercent)
                {
                    result = actor;
                    lowestHPPercent = actor.GetHPPercent();
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Same selection as FindHPPercentLowestEnemy, but compares absolute curHP.
    /// </summary>
    public Actor FindHPLowestEnemy(Actor center, Vector3 centerPos, float range)
    {
        Actor result = null;
        int lowestHP = int.MaxValue;
        foreach (Actor actor in mActors)
        {
            float distance = Util.VecDis(centerPos, actor.GetPos());
            if (center != actor && actor.IsAttackable(center) && distance < range)
            {
                if (result == null || actor.curHP.value < lowestHP)
                {
                    result = actor;
                    lowestHP = actor.curHP.value;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Scratch list reused by FindEscapePoint so that it does not allocate on each call.
    /// </summary>
    private List<Actor> mTmpList = new List<Actor>();

    /// <summary>
    /// Sums one away-vector per nearby attackable actor in line of sight, weighted 1 -
    /// distance/range: with range 10, an actor 4 away adds 0.6 * maxEscapeDis pointing away from
    /// it. Threats on opposite sides cancel out. When none are near, it returns false and result is
    /// the center's own position.
    /// </summary>
    public bool FindEscapePoint(Actor center, float range, float maxEscapeDis, out Vector3 result)
    {
        mTmpList.Clear();
        foreach (Actor actor in mActors)
        {
            if (Util.VecDis(center.GetPos(), actor.GetPos()) < range && actor.IsAttackable(center) && !UtilPhy.IsCollideWall(center.GetPos(), actor.GetPos()))
            {
                mTmpList.Add(actor);
            }
        }
        Vector3 escapeOffset = Vector3.zero;
        foreach (Actor nearbyActor in mTmpList)
        {
            float weight = 1f - Util.VecDis(nearbyActor.GetPos(), center.GetPos()) / range;
            Vector3 awayDirection = (center.GetPos() - nearbyActor.GetPos()).normalized;
            escapeOffset += awayDirection * weight * maxEscapeDis;
        }
        result = center.GetPos() + escapeOffset;
        return mTmpList.Count > 0;
    }

    /// <summary>
    /// Disables the auto-fight object and stops movement; does nothing without a self actor.
    /// </summary>
    public void StopSelfAI()
    {
        if (selfActor != null)
        {
            if (selfActor.autoFight != null)
            {
                selfActor.autoFight.gameObject.SetActive(false);
            }
            selfActor.motion.StopMove();
        }
    }

    /// <summary>
    /// Returns the state of the first switch NPC in the group, or 0 when the group has no switch.
    /// </summary>
    public int GetSwitchState(int groupId)
    {
        foreach (Actor actor in mActors)
        {
            ConfigLevelNPC npcConfigAttr = actor.npcConfigAttr;
            if (npcConfigAttr != null && npcConfigAttr.GetNPCType() == ENPCType.Switch && npcConfigAttr.param1 == groupId)
            {
                return actor.npcStateValue.value;
            }
        }
        return 0;
    }

    /// <summary>
    /// Unlike the getter, updates every switch that shares the group id.
    /// </summary>
    public void SetSwitchState(int group_id, int state_id)
    {
        foreach (Actor actor in mActors)
        {
            ConfigLevelNPC npcConfigAttr = actor.npcConfigAttr;
            if (npcConfigAttr != null && npcConfigAttr.GetNPCType() == ENPCType.Switch && npcConfigAttr.param1 == group_id)
            {
                actor.npcStateValue.value = state_id;
            }
        }
    }

    /// <summary>
    /// Each obstacle in the group is enabled only when the new state equals its param2, and its
    /// state value is written with SetDirect.
    /// </summary>
    public void SetObstacleState(int group_id, int state_id)
    {
        foreach (Actor actor in mActors)
        {
            ConfigLevelNPC npcConfigAttr = actor.npcConfigAttr;
            if (npcConfigAttr != null && npcConfigAttr.GetNPCType() == ENPCType.Obstacle && npcConfigAttr.param1 == group_id)
            {
                actor.nodeModel.SetObstacleEnabled(npcConfigAttr.param2 == state_id);
                actor.npcStateValue.SetDirect(state_id);
            }
        }
    }
}
