/*
 * Holds one buff on an actor. Enter copies its config, may spawn a particle prefab, builds
 * BuffEffect objects from effect1 to effect3 and creates its UI. Each frame, Update counts
 * leftTime down and asks the actor's buff list to remove the buff by id when the time runs out; it
 * also ticks every effect. Restart refills the time and re-runs each effect's Leave then Enter.
 * OnDestroy flags the buff, clears its particles, undoes every effect and removes the UI.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Buff
{
    public int id;
    public float leftTime;
    public int layer;
    public Actor releaser;
    public ConfigBuff info;
    public Actor actor;
    public GameObject gameObject;
    /// <summary>
    /// Set from info.duration in Enter rather than from the leftTime argument, so Restart refills
    /// to the full configured time even when Enter started with less.
    /// </summary>
    private float mDuration;
    private EActorSkill mSkillIndex;
    private bool mDestroyed;

    private List<GameObject> mParticles = new List<GameObject>();
    private List<BuffEffect> mEffects = new List<BuffEffect>();

    public EActorSkill GetSkillIndex()
    {
        return mSkillIndex;
    }

    public bool IsLayerMax()
    {
        return layer >= info.maxLayer; 
    }

    public void IncLayer()
    {
        // Steps up one layer and clamps to info.maxLayer; with maxLayer 3, a layer already at 5
        // ends at 3.
        if (layer < info.maxLayer)
        {
            layer++;
        }
        if (layer > info.maxLayer)
        {
            layer = info.maxLayer;
        }
    }

    public void DecLayer()
    {
        if (layer > 0)
        {
            layer--;
        }
        if (layer < 0)
        {
            layer = 0;
        }
    }

    private void ClearParticles()
    {
        for (int i = 0; i < mParticles.Count; i++)
        {
            ResLoader.DestroyObject(mParticles[i]);
        }
        mParticles.Clear();
    }

    private void ClearEffects()
    {
        for (int i = 0; i < mEffects.Count; i++)
        {
            mEffects[i].Leave();
        }
        mEffects.Clear();
    }

    public void OnDestroy()
    {
        mDestroyed = true;
        ClearParticles();
        ClearEffects();
        actor.nodeUI.DestroyBuffUI(this);
    }

    public void Update()
    {
        // A duration of 10000 or more never counts down, so this timer never removes such a buff.
        if (!IsUnlimited())
        {
            leftTime -= Time.deltaTime;
            if (leftTime < 0)
            {
                actor.nodeBuffList.RemoveBuff(id);
            }
        }
        for (int i = 0; i < mParticles.Count; i++)
        {
            GameObject buffObj = mParticles[i];
            if (buffObj != null)
            {
                // An empty or World orientation resets rotation every frame, so the particle does
                // not turn with its parent.
                if (info.effectOrient == "" || info.effectOrient == "World")
                {
                    buffObj.transform.rotation = Quaternion.identity;
                }
            }
        }
        for (int i = 0; i < mEffects.Count; i++)
        {
            mEffects[i].Update();
        }
    }

    public void Restart()
    {
        if(info!=null)
        {
            leftTime = GetDuration();
            actor.nodeUI.RestartBuff(this);
            // Calling Leave before Enter lets each effect remove its old modifier and re-apply it
            // at the current layer.
            foreach(BuffEffect effect in mEffects)
            {
                effect.Leave();
                effect.Enter();
            }
        }
    }

    public void Enter(Actor actor, ConfigBuff info, int layer, float leftTime, EActorSkill skillIndex)
    {
        this.actor = actor;
        this.info = info;
        this.id = info.id;
        this.layer = layer;
        this.leftTime = leftTime;
        mDuration = info.duration;
        mSkillIndex = skillIndex;
        mDestroyed = false;

        // effectSlot World spawns with no parent, an empty slot uses the model root, and any other
        // name uses that model slot.
        if(this.info.effectPrefab != "")
        {
            if(this.info.effectSlot == "World")
            {
                CreateParticle(null);
            }
            else if (string.IsNullOrEmpty(info.effectSlot))
            {
                CreateParticle(this.actor.nodeModel.transform);
            }
            else
            {
                CreateParticle(this.actor.nodeModel.GetSlot(info.effectSlot));
            }
        }

        if(this.info!=null)
        {
            this.EnterEffect(this.info.effect1);
            this.EnterEffect(this.info.effect2);
            this.EnterEffect(this.info.effect3);
        }

        // 战场隐藏buff
        if (info.isHide == 0)
        {
            if (actor != null)
            {
                actor.nodeUI.CreateBuffUI(this);
            }
        }
    }

    public bool IsUnlimited()
    {
        return GetDuration() >= 10000;
    }

    public float GetTimePercent()
    {
        // Gives the fraction of the duration already used: a duration of 10 with leftTime 2.5
        // gives 1 - 0.25 = 0.75.
        return 1 - leftTime / GetDuration();
    }

    public float GetDuration()
    {
        return mDuration;
    }

    public async void CreateParticle(Transform par)
    {
        GameObject buffObj = await ResLoader.LoadFromAllAsync("BuffParticles", info.effectPrefab, par);
        // Enter does not await this load, so the buff may be destroyed first; mDestroyed catches
        // that case and the new object is dropped.
        if (buffObj != null && mDestroyed)
        {
            ResLoader.DestroyObject(buffObj);
            return;
        }
        if (buffObj != null)
        {
            if(releaser != null)
            {
                ResLoader.InitBullet(buffObj, releaser, mSkillIndex);
            }
            SetEffectScale(buffObj);
            buffObj.transform.localPosition = Vector3.zero;
            mParticles.Add(buffObj);
            // Without a parent, the zeroed local position is replaced once by the actor's world
            // position; the particle does not follow the actor after that.
            if (par == null)
            {
                buffObj.transform.position = actor.GetPos();
            }
        }
    }
    public void SetEffectScale(GameObject buffObj)
    {
        // Assigning transform.parent keeps the world transform, so detaching, setting scale one
        // and reattaching leaves the effect at world scale one whatever its parent's scale is.
        Transform parant = buffObj.transform.parent;
        buffObj.transform.parent = null;
        buffObj.transform.localScale = Vector3.one;
        buffObj.transform.parent = parant;
    }

        public void EnterEffect(ConfigBuffEffectInfo effectInfo)
    {
        if (effectInfo.effect == "")
        {
            return;
        }
        // The effect name is prefixed to match the subclasses here, so 隐身 gives BuffEffect_隐身; a
        // null result adds nothing.
        BuffEffect buffEffect = BuffEffect.New("BuffEffect_" + effectInfo.effect);
        if(buffEffect!=null)
        {
            buffEffect.actor = actor;
            buffEffect.buff = this;
            buffEffect.info = effectInfo;//info的a，b，c是一个键值对，通过键名读配表，前端读到数据类型和正式数据
            buffEffect.Enter();
            mEffects.Add(buffEffect);
        }
    }
}
