using NetIOLayer;
using System;
using System.Collections;
using UnityEngine;


public class ActorCodeOnEvent : ActorCode {
    private float mDiedTime = 0;
    private Coroutine mCoDied = null;
    private GameObject mMouseSelectedEffect = null;
    private GameObject mCurSelectedEffect = null;
    private int mMouseSelectedVer = 0;
    private int mCurSelectedVer = 0;
    
	public void Update()
    {
        if (actor.IsMonster())
        {
            if (actor.curHP.value <= 0)
            {
                OnDied();
            }
        }
    }

    public void OnNPCActivated()
    {
        if (actor.npcConfigAttr != null && !actor.npcConfigAttr.IsSelfControlled()) // 服务器控制
            return;
        
        // 对话提示
        if (actor.npcTrigger != null)
        {
            actor.npcTrigger.ShowGuide();
        }

        // 特效
        var stateEffects = actor.nodeModel.npcStateEffects;
        if (stateEffects != null)
        {
            stateEffects.SetNPCEffectActive(true);
        }
    }

    public void OnNPCDeActivated()
    {
        if (actor.npcConfigAttr != null && !actor.npcConfigAttr.IsSelfControlled()) // 服务器控制
            return;

        // 对话提示
        if (actor.npcTrigger != null)
        {
            actor.npcTrigger.HideGuide();
        }

        // 特效
        var stateEffects = actor.nodeModel.npcStateEffects;
        if (stateEffects != null)
        {
            stateEffects.SetNPCEffectActive(false);
        }
    }

    public void OnDied()
    {
        if (actor.isDied)
            return;

        mDiedTime = Time.time;
        actor.isDied = true;
        actor.nodeModel.SetAnimatorDeath(true);

        actor.SetPhyColliderEnabled(false);
        actor.nodeUI.SetUIMiniMapPointVisible(false);
        actor.nodeUI.SetHeadBarVisible(false);

        // die clip
        if (actor.nodeModel.dieClip != null)
        {
            actor.PlayAudioClip(actor.nodeModel.dieClip);
        }

        if (actor.nodeModel.actorBound != null)
        {
            actor.nodeModel.actorBound.enabled = false;
        }

        if (actor.motion)
        {
            actor.motion.SetNavEnabled(false);
        }

        // effect
        if (actor.nodeModel.dieEffect != null)
        {
            ResLoader.LoadInstance(actor.nodeModel.dieEffect, transform);
        }

        // animation
        if (actor.nodeModel.dieAnimation != null)
        {
            actor.nodeModel.dieAnimation.gameObject.SetActive(true);
            actor.nodeModel.dieAnimation.Play();
        }

        // 死亡的时候关闭阴影
        if (actor.nodeModel.dieCloseShadow)
        {
            actor.nodeMtrlList.SetIsProjShadow(false);
        }

        foreach (var node in actor.actorNodeDieCloseList)
        {
            node.OnActorDied();
        }

        if (actor.IsMonster())
        {
            SingletonObject<DataCenterBattleTmp>.Get().monsterDieCount++;
            actor.motion.StopAllCoroutines();
            mCoDied = actor.StartCoroutine(CoDied());

            if (actor.actorInfo.radius > 0)
            {
                if (actor.actorInfo.radius <= 1)
                {
                    ResLoader.LoadFromAllAsync("EffectPublic", "eff_jinbi_boom_1", transform);
                }
                else
                {
                    if (actor.actorInfo.radius <= 2)
                    {
                        ResLoader.LoadFromAllAsync("EffectPublic", "eff_jinbi_boom_2", transform);
                    }
                    else
                    {
                        ResLoader.LoadFromAllAsync("EffectPublic", "eff_jinbi_boom_3", transform);
                    }
                }
            }
        }
    }

    IEnumerator CoDied()
    {
        yield return new WaitForSeconds(actor.actorInfo.dieWaitingTime);

        actor.nodeMtrlList.SetIsOutline(false);

        // 逐渐淡出
        float accTime = 0;
        var endFrame = new WaitForEndOfFrame();
		#if PLATFORM_MINIGAME
        while (accTime < 2)
        #else
		while (accTime < 3)
		#endif
		{
            accTime += Time.deltaTime;
			#if PLATFORM_MINIGAME
			float alpha = 1 - accTime / 2;
			#else
			float alpha = 1 - accTime / 3;
			#endif
			
            actor.nodeMtrlList.SetAlpha(alpha);

            yield return endFrame;
        }

        SingletonObject<ActorMgr>.Get().RemoveActor(actor);
    }

    public void OnRelive()
    {
        actor.isDied = false;
        actor.nodeModel.SetAnimatorDeath(false);
        actor.SetPhyColliderEnabled(true);
        actor.nodeUI.SetUIMiniMapPointVisible(true);
        actor.nodeUI.SetHeadBarVisible(true);
        if (actor.motion != null)
            actor.motion.SetNavEnabled(true);
        if (actor.nodeModel.actorBound != null)
            actor.nodeModel.actorBound.enabled = true;
        foreach (var node in actor.actorNodeDieCloseList)
        {
            node.OnActorRelive();
        }

        SingletonObject<SoundMgr>.Get()?.RePlayBGM();
    }

    public void OnRemoved()
    {
        actor.nodeUI.DestroyUIHeadBar();
        actor.nodeUI.DestroyUIMiniMapPoint();
        actor.nodeUI.DestroyUITeam();
        actor.DestroyTransportDoorTrigger();
        actor.DestroyNPCTrigger();
        actor.RemoveAllInteractStateCB();
    }

    ////////////////////////////////////////////////////////////////

    public void OnMouseOverEnter()
    {
        if (actor.IsMonster())
        {
           ShowMouseSelectedEffect();
        }
    }

    public void OnMouseOverLeave()
    {
        HideMouseSelectedEffect();
    }

    public void OnSelect()
    {
        if (actor.IsMonster())
        {
            ShowCurSelectedEffect();
        }
    }

    public void OnDisSelect()
    {
        HideCurSelectedEffect();
    }

    public void OnSelfUseSkill(SkillRuntimeInfo skillRuntimeInfo)
    {
        if (actor.isSelf && skillRuntimeInfo != null )
        {
            actor.SelfEnterCD(skillRuntimeInfo.skillIndex);

            Net.Get().SendCF_PVP_SyncSkillBegin_Cmd(
                actor.GetGlobalID(), 
                actor.GetPos(), 
                skillRuntimeInfo.skillIndex,
                skillRuntimeInfo.targetActor != null ? skillRuntimeInfo.targetActor.GetGlobalID() : 0,
                skillRuntimeInfo.autoPos);
        }
    }

    private async void ShowMouseSelectedEffect()
    {
        if (mMouseSelectedEffect == null || !mMouseSelectedEffect.activeSelf)
        {
	        int ver = ++mMouseSelectedVer;
	        var effect = await ResLoader.LoadFromAllAsync("EffectPublic", "eff_m_xuanzhong_1", transform);
	        if (ver != mMouseSelectedVer)
	        {
		        if (effect != null)
			        ResLoader.DestroyObject(effect);
		        return;
	        }
	        mMouseSelectedEffect = effect;
	        if (mMouseSelectedEffect != null)
	        {
		        mMouseSelectedEffect.transform.localScale = Vector3.one * (actor.actorInfo.radius + 0.5f);
	        }
        }
    }

    private void HideMouseSelectedEffect()
    {
        mMouseSelectedVer++;
        if (mMouseSelectedEffect != null)
        {
            ResLoader.DestroyObject(mMouseSelectedEffect);
            mMouseSelectedEffect = null;
        }
    }

    private async void ShowCurSelectedEffect()
    {
        if (mCurSelectedEffect == null || !mCurSelectedEffect.activeSelf)
        {
	        int ver = ++mCurSelectedVer;
	        var effect = await ResLoader.LoadFromAllAsync("EffectPublic", "eff_m_xuanzhong_2", transform);
	        if (ver != mCurSelectedVer)
	        {
		        if (effect != null)
			        ResLoader.DestroyObject(effect);
		        return;
	        }
	        mCurSelectedEffect = effect;
	        if (mCurSelectedEffect != null)
	        {
		        mCurSelectedEffect.transform.localScale = Vector3.one * (actor.actorInfo.radius + 0.5f);
	        }
        }
    }

    private void HideCurSelectedEffect()
    {
        mCurSelectedVer++;
        if (mCurSelectedEffect != null)
        {
            ResLoader.DestroyObject(mCurSelectedEffect);
            mCurSelectedEffect = null;
        }
    }

}
