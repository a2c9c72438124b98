/*
 * Keeps one hero display actor as a child of this object and renders it through renderCamera into
 * a pooled 1024x1024 RenderTexture. LoadPet records the wanted hero ID and creates a display actor
 * asynchronously, appending it to mActorList. Each LateUpdate then picks the actor whose
 * actorInfo.id matches that ID and removes every other actor. Show and Hide switch the actor and
 * the camera on or off and acquire or release the texture, so GetRT returns null while hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;

public class UIMainPetController : SingletonObject<UIMainPetController>
{
    public Camera renderCamera;

    private RenderTexture mRT;

    /// <summary>
    /// Only UpdateCurActor assigns this, and it keeps its previous value when no listed actor
    /// matches mCurHeroID.
    /// </summary>
    private Actor mCurActor;
    /// <summary>
    /// Set before the await in LoadPet, so a later call made while an actor is still being created
    /// changes which actor is kept.
    /// </summary>
    private int mCurHeroID;
    private List<Actor> mActorList = new List<Actor>();
    /// <summary>
    /// Scratch copy so UpdateCurActor can remove entries from mActorList while looping over them.
    /// </summary>
    private List<Actor> mTmpActorList = new List<Actor>();

    public RenderTexture GetRT()
    {
        return mRT;
    }

    public Actor GetCurActor()
    {
        return mCurActor;
    }

    /// <summary>
    /// Because this is async void, callers cannot await it. The actor only joins mActorList once
    /// creation finishes, and the next LateUpdate selects it.
    /// </summary>
    public async void LoadPet(int id)
    {
        mCurHeroID = id;

        // 创建当前英雄的专属人形
        var actor = await ActorMgr.Get().CreateActorDisplay(id);
        if (actor != null)
        {
            actor.transform.parent = transform;
            actor.transform.Reset();
            actor.nodeMtrlList.SetIsProjShadow(false);
            mActorList.Add(actor);
        }
    }

    private void UpdateCurActor()
    {
        // The loop does not break, so if several actors share the ID, the last one in the list
        // wins and the others are removed.
        foreach (var act in mActorList)
        {
            if (act.actorInfo.id == mCurHeroID)
            {
                mCurActor = act;
            }
        }

        // While nothing has ever matched, nothing is removed, so loaded actors wait in the list.
        if (mCurActor != null)
        {
            //把不是当前英雄的actor回收
            mTmpActorList.Clear();
            // Removing from mActorList inside a foreach over that list would throw
            // InvalidOperationException, hence the copy.
            mTmpActorList.AddRange(mActorList);

            foreach (var act in mTmpActorList)
            {
                if (act != mCurActor)
                {
                    //移除Actor
                    ActorMgr.Get().RemoveActorImmediate(act);
                    mActorList.Remove(act);
                }
            }
        }
    }

    //宠物渲染仅有一个角色
    private void LateUpdate()
    {
        // 更新宠物显示
        if (mActorList.Count > 0)
        {
            UpdateCurActor();
        }
    }

    public void IncRotation(float angle)
    {
        var rot = Quaternion.AngleAxis(angle, Vector3.up);
        if (mCurActor != null)
        {
            mCurActor.transform.localRotation *= rot;
        }
    }

    public void Show()
    {
        if (mCurActor != null)
        {
            mCurActor.gameObject.SetActive(true);
        }

        if (mRT == null)
        {
            // A pooled temporary texture with a 24-bit depth buffer. Repeated Show calls reuse it
            // until Hide returns it with ReleaseTemporary.
            mRT = RenderTexture.GetTemporary(1024, 1024, 24);
            renderCamera.targetTexture = mRT;
        }

        renderCamera.gameObject.SetActive(true);
    }

    public void Hide()
    {
        if (mCurActor != null)
        {
            mCurActor.gameObject.SetActive(false);
        }

        if (mRT != null)
        {
            RenderTexture.ReleaseTemporary(mRT);
            mRT = null;
            // Detaches the released texture so the camera no longer targets it.
            renderCamera.targetTexture = null;
        }

        renderCamera.gameObject.SetActive(false);
    }
}
