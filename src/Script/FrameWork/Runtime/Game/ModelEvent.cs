/*
 * Actor sub-nodes that perform one action on the owning actor when triggered for an actor state:
 * moving it, spawning prefabs, playing sounds, shaking the camera, or removing it. Each ModelEvent
 * keeps a list of timelines tagged with states, and HaveState tells whether any of them belongs to
 * a given state. Subclasses override OnTrigger(state), call the empty base first, then act. Most
 * of them return early when actor is null, and several read the skill runtime info for the same
 * state to get a target position or bullet setup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ModelEvent : ActorSubNode
{
    /// <summary>
    /// 模型事件执行规则：1,action状态下时间线；
    /// </summary>
    private List<ModelEventTimeLine> mTimeLine = new List<ModelEventTimeLine>();

    /// <summary>
    /// Appends without a duplicate check; adding the same timeline or state twice is allowed, and
    /// HaveState still returns true.
    /// </summary>
    public void AddTimeLine(ModelEventTimeLine timeLine)
    {
        mTimeLine.Add(timeLine);
    }

    /// <summary>
    /// True once at least one timeline has been added.
    /// </summary>
    public bool HaveTimeLine()
    {
        return mTimeLine.Count > 0;
    }

    /// <summary>
    /// Empty in the base; every subclass below calls it first and then does its own work.
    /// </summary>
    public virtual void OnTrigger(EActorState state)
    {

    }

    /// <summary>
    /// Linear scan that returns on the first timeline whose state matches; an empty list gives
    /// false.
    /// </summary>
    public bool HaveState(EActorState state)
    {
        foreach (var v in mTimeLine)
        {
            if (v.state == state)
            {
                return true;
            }
        }
        return false;
    }
}

/// <summary>
/// 模型事件执行频闪
/// </summary>
public class ModelEventFastRun : ModelEvent
{
    public PrefabLoaderInfo beginEffect;
    public PrefabLoaderInfo endEffect;
    /// <summary>
    /// Duration handed to MotionFastRun; defaults to 0.2.
    /// </summary>
    public float runTime = 0.2f;

    public override void OnTrigger(EActorState state)
    {
        base.OnTrigger(state);
        if (actor != null)
        {
            // The destination is the targetPos stored in the skill runtime info for the triggering
            // state.
            Vector3 targetPos = actor.GetSkillRuntimeInfo(state).targetPos;
            actor.motion.MotionFastRun(state, runTime,targetPos, beginEffect, endEffect);
        }
    }
}
/// <summary>
/// 闪烁
/// </summary>
public class ModelEventBlink : ModelEvent
{
    public float waitTime = 0.5f;
    public PrefabLoaderInfo beginEffect;
    public PrefabLoaderInfo endEffect;
    public bool showGhost = true;

    public override void OnTrigger(EActorState state)
    {
        base.OnTrigger(state);
        if (actor != null)
        {
            // A dead actor does not blink; among these events only this one checks isDied.
            if(actor.isDied)
            {  
                return;
            }

            actor.motion.MotionBlinkTo(state, waitTime, actor.GetSkillRuntimeInfo(state).targetPos, beginEffect, endEffect, showGhost);
        }
    }
}
/// <summary>
/// 供攻击使用
/// </summary>
public class ModelEventAttack : ModelEvent
{
    public override void OnTrigger(EActorState state)
    {
        base.OnTrigger(state);
        // Needs both an actor and a current weapon; with no weapon equipped the event does
        // nothing.
        if (actor != null && actor.nodeWeaponMgr.curWeapon != null)
        {
            actor.nodeWeaponMgr.curWeapon.Attack(state);
        }
    }
}

/// <summary>
/// 调用角色(扇出角色)
/// </summary>
public class ModelEventCallActor : ModelEvent
{
    [SerializeField]
    public int skinID;       // 召唤物皮肤
    [SerializeField]
    public Transform slot;            // 召唤物父对象
    public override void OnTrigger(EActorState state)
    {
        base.OnTrigger(state);
        if (actor != null)
        {
            // Summons only when IsHitSender returns true; slot is passed as the parent and may be
            // null.
            if (actor.IsHitSender())
            {
                actor.CallActor(skinID, slot);
            }
        }
    }
}

/// <summary>
/// 销毁
/// </summary>
public class ModelEventDestroyActor : ModelEvent
{
    public override void OnTrigger(EActorState state)
    {
        base.OnTrigger(state);
        if (actor != null)
        {
            // Removal goes through ActorMgr.RemoveActor, whereas ModelEventRemoveActor only
            // deactivates the GameObject.
            SingletonObject<ActorMgr>.Get().RemoveActor(actor);
        }
    }

}

/// <summary>
/// 产生特效
/// </summary>
public class ModelEventLoadPrefab : ModelEvent
{
    public EActorSlot actorSlot;
    public Transform slot;
    public GameObject prefab;

    public override void OnTrigger(EActorState state)
    {
        base.OnTrigger(state);
        if (actor != null)
        {
            // Parent choice: an assigned slot always wins; otherwise TargetLand with an attack
            // target parents to that target's transform; otherwise the model's slot for actorSlot
            // is used, TargetLand included when there is no target.
            Transform par = slot;
            if (par == null)
            {
                if(actorSlot == EActorSlot.TargetLand && actor.GetAttackTarget(state)!=null)
                {
                    par = actor.GetAttackTarget(state).transform;
                }
                else
                {
                    par = actor.nodeModel.GetSlot(actorSlot);
                }
            }

            GameObject gobj = null;
            // With no parent found, no instance is created, and the InitBullet step below is
            // skipped as well.
            if (par != null)
            {
                gobj = ResLoader.LoadInstance(prefab, par);
            }
            SkillRuntimeInfo skillRunTime = actor.GetSkillRuntimeInfo(state);
            // The instance is set up as a bullet only when runtime info exists with a user and the
            // instance was created; otherwise it stays a plain spawned object.
            if (skillRunTime != null && skillRunTime.user != null && gobj != null)
            {
                ResLoader.InitBullet(gobj, skillRunTime);
            }
        }
    }
}

public class ModelEventLoadRandomPrefab : ModelEvent
{
    public List<GameObject> prefabs = new List<GameObject>();
    /// <summary>
    /// Each event instance has its own generator, so separate events draw independent picks.
    /// </summary>
    public System.Random rand = new System.Random();
    public EActorSlot actorSlot;
    public Transform slot;

    public override void OnTrigger(EActorState state)
    {
        base.OnTrigger(state);
        if (actor != null)
        {
            Transform par = slot;
            if (par == null)
            {
                if (actorSlot == EActorSlot.TargetLand && actor.GetAttackTarget(state) != null)
                {
                    par = actor.GetAttackTarget(state).transform;
                }
                else
                {
                    par = actor.nodeModel.GetSlot(actorSlot);
                }
            }

            GameObject prefab = null;
            if (prefabs.Count > 0)
            {
                // Next(Count) returns 0 to Count-1; with three prefabs the index is 0, 1 or 2. An
                // empty list leaves prefab null, so nothing is spawned.
                prefab = prefabs[rand.Next(prefabs.Count)];
            }
            GameObject gobj = null;
            if (par != null && prefab != null)
            {
                gobj = ResLoader.LoadInstance(prefab, par);
            }
            SkillRuntimeInfo skillRunTime = actor.GetSkillRuntimeInfo(state);
            if(skillRunTime!=null && skillRunTime.user != null  && gobj!=null)
            {
                ResLoader.InitBullet(gobj, skillRunTime);
            }
        }
    }
}

/// <summary>
/// 位移
/// </summary>
public class ModelEventJumpTo : ModelEvent
{
    public float waitTime = 0.5f;
    public float height = 2f;
    public bool forward = true;
    public PrefabLoaderInfo beginEffect;
    public PrefabLoaderInfo endEffect;

    public override void OnTrigger(EActorState state)
    {
        base.OnTrigger(state);
        if (actor != null)
        {
            // Jumps toward the stored targetPos, passing height and forward through to
            // MotionJumpTo.
            actor.motion.MotionJumpTo(state, waitTime, actor.GetSkillRuntimeInfo(state).targetPos, height, beginEffect, endEffect, forward);
        }
    }
}

/// <summary>
/// 产生残影
/// </summary>
public class ModelEventGhost : ModelEvent
{
    public float t = 0.2f;
    public override void OnTrigger(EActorState state)
    {
        base.OnTrigger(state);
        if (actor != null)
        {
            // Clones the model's current frame at the actor's present position, passing t along.
            actor.nodeModel.CloneCurFrame(actor.GetPos(), t);
        }
    }
}
/// <summary>
/// 启动打断
/// </summary>
public class ModelEventOpenInterrupt : ModelEvent
{
    public override void OnTrigger(EActorState state)
    {
        base.OnTrigger(state);
        if (actor != null)
        {
            actor.OpenInterrupt();
        }
    }
}
/// <summary>
/// 播放声音
/// </summary>
public class ModelEventPlaySound : ModelEvent
{
    public AudioClip clip;
    /// <summary>
    /// Passed to PlayAudioClip together with clip.
    /// </summary>
    public float volume2 = 1;

    public override void OnTrigger(EActorState state)
    {
        base.OnTrigger(state);
        if (actor != null)
        {
            actor.PlayAudioClip(clip, volume2);
        }
    }
}

/// <summary>
/// 播放脚步声音
/// </summary>
public class ModelEventPlaySoundOnGround : ModelEvent
{
    public override void OnTrigger(EActorState state)
    {
        base.OnTrigger(state);
        if (actor != null)
        {
            actor.PlayAudioOnGround();
        }
    }
}
/// <summary>
/// 移除Actor
/// </summary>
public class ModelEventRemoveActor : ModelEvent
{
    public override void OnTrigger(EActorState state)
    {
        base.OnTrigger(state);
        if (actor != null)
        {
            actor.gameObject.SetActive(false);
        }
    }
}
/// <summary>
/// 逻辑对象震动相机
/// </summary>
public class ModelEventShakeCamera : ModelEvent
{
    /// <summary>
    /// Distance limit for the shake; with dis 5, the local actor 3 units away triggers it and one 6
    /// units away does not.
    /// </summary>
    public float dis = 5f;

    public override void OnTrigger(EActorState state)
    {
        base.OnTrigger(state);
        var self = SingletonObject<ActorMgr>.Get().selfActor;
        // The shake needs the local self actor from ActorMgr; without it nothing happens.
        if (self != null)
        {
            if (Util.VecDis(self.GetPos(), actor.GetPos()) <= dis)
            {
                SingletonObject<CameraCtrl>.Get().nodeShake.BeginShake();
            }
        }
    }
}

/// <summary>
/// 转向目标
/// </summary>
public class ModelEventTurnToTarget : ModelEvent
{
    public override void OnTrigger(EActorState state)
    {
        base.OnTrigger(state);
        if(actor != null)
        {
            // Turning is left to the actor for the triggering state.
            actor.TurnToTarget(state);
        }
    }
}
