using System;
using System.Collections.Generic;
using UnityEngine;
using System.Threading.Tasks;

public class ActorMgr : SingletonObject<ActorMgr>
{
    private List<Actor> mActors = new List<Actor>();

    private Actor mSelfActor;

    private HashSet<Actor> mActorsWaitingRemove = new HashSet<Actor>();

    public List<Actor> GetActorList()
    {
        return mActors;
    }

    public void OnPaused(bool prev, bool cur)
    {
        if (cur)
        {
            foreach (Actor current in mActors)
            {
                if (!current.isDied)
                {
                    if (current.motion != null)
                    {
                        current.motion.StopMove();
                    }
                    current.SetCurSkillType(EActorSkill.Null);
                }
            }
        }
    }

    public void Clear()
    {
        mActors.Clear();
        mActorsWaitingRemove.Clear();
        mSelfActor = null;
    }

    public Actor selfActor => mSelfActor;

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

    public async void CreateActor(int id, Action<Actor> cb)
    {
        var actor = await CreateActor(id);
        if (cb != null)
        {
            cb(actor);
        }
        return;
    }

    public async Task<Actor> CreateActor(int id)
    {
        Actor result = null;
        ConfigActor config = SingletonObject<Config>.Get().monster_stats.Find(id);
        if (config != null)
        {
            string model = config.GetDefaultSkin().model;
            string resDir = "Actors";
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

    public void RemoveActor(Actor actor)
    {
        if (actor != null)
        {
            actor.OnRemoved();
            mActorsWaitingRemove.Add(actor);
            foreach (Actor current in mActors)
            {
                if (current.GetAlertTarget() == actor)
                {
                    current.SetAlertTarget(null);
                }
                current.ClearAttackTarget(actor);
            }
            if (SingletonObject<ActorNetMsgReceiverMgr>.Get() != null)
            {
                SingletonObject<ActorNetMsgReceiverMgr>.Get().OnActorRemoved(actor);
            }
        }
    }

    public void RemoveActorImmediate(Actor actor)
    {
        RemoveActor(actor);
        DoRemoveActors();
    }

    private void DoRemoveActors()
    {
        if (mActorsWaitingRemove.Count > 0)
        {
            foreach (Actor current in mActorsWaitingRemove)
            {
                if (current == mSelfActor)
                {
                    mSelfActor = null;
                }
                if (current.IsBoss())
                {
                    SingletonObject<BossMgr>.Get().RemoveBoss(current);
                }
                if (SingletonObject<SceneObjectMgr>.Get() != null && current.IsPlayerOrRobot())
                {
                    SingletonObject<SceneObjectMgr>.Get().OnActorRemoved(current);
                }
                if (SingletonObject<ActorSelectionMgr>.Get() != null)
                {
                    SingletonObject<ActorSelectionMgr>.Get().OnActorRemoved(current);
                }
                ResLoader.DestroyObject(current.gameObject);
                mActors.Remove(current);
            }
            mActorsWaitingRemove.Clear();
        }
    }

    private bool IsSelectedActorOutRange()
    {
        Actor selectedActor = SingletonObject<ActorSelectionMgr>.Get().GetSelectedActor();
        if (selectedActor != null)
        {
            ConfigSkill skillInfo = selfActor.actorInfo.GetSkillInfo(EActorSkill.Skill0);
            float num = Util.VecDis(selfActor.GetPos(), selectedActor.GetPos());
            if (num > (float)skillInfo.range * 1f)
            {
                return true;
            }
        }
        return false;
    }

    public float GetSelfAutoFightRange()
    {
        return (float)selfActor.actorInfo.GetSkillInfo(EActorSkill.Skill0).range * 1f;
    }

    public Actor FindSelfNearestEnemy()
    {
        return FindNearestEnemy(selfActor, GetSelfAutoFightRange(), true);
    }

    public Actor SelfAfterMoveSelectTarget()
    {
        ETargetSelect value = SingletonObject<DataCenterSetting>.Get().attackTargetSelect.value;
        if (value == ETargetSelect.Selected)
        {
            if (SingletonObject<ActorSelectionMgr>.Get().GetSelectedActor() != null && SingletonObject<ActorSelectionMgr>.Get().GetSelectedActor().IsActive() && !IsSelectedActorOutRange())
            {
                return SingletonObject<ActorSelectionMgr>.Get().GetSelectedActor();
            }
        }
        else
        {
            if (value == ETargetSelect.Nearest)
            {
                return FindSelfNearestEnemy();
            }
            if (value == ETargetSelect.HPPercentLowest)
            {
                Actor actor = FindHPPercentLowestEnemy(selfActor, selfActor.GetPos(), GetSelfAutoFightRange());
                if (actor != null)
                {
                    return actor;
                }
            }
            else if (value == ETargetSelect.HPValueLowest)
            {
                Actor actor2 = FindHPLowestEnemy(selfActor, selfActor.GetPos(), GetSelfAutoFightRange());
                if (actor2 != null)
                {
                    return actor2;
                }
            }
        }
        return FindSelfNearestEnemy();
    }

    private void Update()
    {
        if (Time.frameCount % 10 == 0 && mSelfActor != null)
        {
            foreach (Actor current in mActors)
            {
                if (current.isSelf || (current.IsRobot() && current.HaveMoveController()))
                {
                    current.UpdateVisibility();
                }
            }
        }
    }

    private void LateUpdate()
    {
        DoRemoveActors();
    }

    public void RemoveAllMonster()
    {
        foreach (Actor current in mActors)
        {
            if (current != null && current.IsMonster() && current.IsEnemy(selfActor))
            {
                RemoveActor(current);
            }
        }
    }

    public Actor FindActor(int globalID)
    {
        foreach (Actor current in mActors)
        {
            if (current.GetGlobalID() == globalID)
            {
                return current;
            }
        }
        return null;
    }

    public Actor FindAMonster()
    {
        foreach (Actor current in mActors)
        {
            if (current.IsMonster())
            {
                return current;
            }
        }
        return null;
    }

    public Actor FindNearestEnemy(Actor center, float range, bool collideWall)
    {
        return FindNearestEnemy(center, center.GetPos(), range, collideWall);
    }

    public Actor FindNearestEnemy(Actor center, Vector3 centerPos, float range, bool collideWall)
    {
        Actor result = null;
        float num = float.MaxValue;
        foreach (Actor current in mActors)
        {
            float num2 = Util.VecDis(centerPos, current.GetPos());
            if (center != current && current.IsEnemy(center))
            {
                if (num2 < range && !current.isDied && !current.IsTrap() && current.IsVisible())
                {
                    if (result == null || num2 < num)
                    {
                        if (!collideWall || !UtilPhy.IsCollideWall(centerPos, current.GetPos()))
                        {
                            result = current;
                            num = num2;
                        }
                    }
                }
            }
        }
        return result;
    }

    public Actor FindHPPercentLowestEnemy(Actor center, Vector3 centerPos, float range)
    {
        Actor result = null;
        float num = float.MaxValue;
        foreach (Actor current in mActors)
        {
            float num2 = Util.VecDis(centerPos, current.GetPos());
            if (center != current && current.IsAttackable(center) && num2 < range)
            {
                if (result == null || current.GetHPPercent() < num)
                {
                    result = current;
                    num = current.GetHPPercent();
                }
            }
        }
        return result;
    }

    public Actor FindHPLowestEnemy(Actor center, Vector3 centerPos, float range)
    {
        Actor result = null;
        int num = int.MaxValue;
        foreach (Actor current in mActors)
        {
            float num2 = Util.VecDis(centerPos, current.GetPos());
            if (center != current && current.IsAttackable(center) && num2 < range)
            {
                if (result == null || current.curHP.value < num)
                {
                    result = current;
                    num = current.curHP.value;
                }
            }
        }
        return result;
    }

    private List<Actor> mTmpList = new List<Actor>();

    public bool FindEscapePoint(Actor center, float range, float maxEscapeDis, out Vector3 result)
    {
        mTmpList.Clear();
        foreach (Actor current in mActors)
        {
            if (Util.VecDis(center.GetPos(), current.GetPos()) < range && current.IsAttackable(center) && !UtilPhy.IsCollideWall(center.GetPos(), current.GetPos()))
            {
                mTmpList.Add(current);
            }
        }
        Vector3 vector = Vector3.zero;
        foreach (Actor current2 in mTmpList)
        {
            float num = 1f - Util.VecDis(current2.GetPos(), center.GetPos()) / range;
            Vector3 vector2 = (center.GetPos() - current2.GetPos()).normalized;
            vector += vector2 * num * maxEscapeDis;
        }
        result = center.GetPos() + vector;
        return mTmpList.Count > 0;
    }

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

    public int GetSwitchState(int groupId)
    {
        foreach (Actor current in mActors)
        {
            ConfigLevelNPC npcConfigAttr = current.npcConfigAttr;
            if (npcConfigAttr != null && npcConfigAttr.GetNPCType() == ENPCType.Switch && npcConfigAttr.param1 == groupId)
            {
                return current.npcStateValue.value;
            }
        }
        return 0;
    }

    public void SetSwitchState(int group_id, int state_id)
    {
        foreach (Actor current in mActors)
        {
            ConfigLevelNPC npcConfigAttr = current.npcConfigAttr;
            if (npcConfigAttr != null && npcConfigAttr.GetNPCType() == ENPCType.Switch && npcConfigAttr.param1 == group_id)
            {
                current.npcStateValue.value = state_id;
            }
        }
    }

    public void SetObstacleState(int group_id, int state_id)
    {
        foreach (Actor current in mActors)
        {
            ConfigLevelNPC npcConfigAttr = current.npcConfigAttr;
            if (npcConfigAttr != null && npcConfigAttr.GetNPCType() == ENPCType.Obstacle && npcConfigAttr.param1 == group_id)
            {
                current.nodeModel.SetObstacleEnabled(npcConfigAttr.param2 == state_id);
                current.npcStateValue.SetDirect(state_id);
            }
        }
    }
}
