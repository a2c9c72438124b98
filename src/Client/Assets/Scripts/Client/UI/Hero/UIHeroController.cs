/*
 * Keeps one hero actor under this object so a separate camera can render it into a texture for the
 * UI. LoadHero creates actors asynchronously and adds them to mActorList. Each LateUpdate picks
 * the actor whose id equals the most recent requested id as mCurActor and destroys every other
 * actor in the list. Show allocates the target texture and turns the camera on, and Hide releases
 * the texture and turns the camera off. IncRotation and ResetHeroTransform act only on mCurActor.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class UIHeroController : SingletonObject<UIHeroController>
{
    public float outlineWidth = 0.01f;
    List<Actor> mActorList = new List<Actor>();
    List<Actor> mTmpActorList = new List<Actor>();
    public Camera renderCamera;
    RenderTexture mRT;
    int mCurHeroID;
    Actor mCurActor;

    public RenderTexture GetRT()
    {
        return mRT;
    }

    public Actor GetCurActor()
    {
        return mCurActor;
    }

    protected override void Awake()
    {
        base.Awake();
        // The camera stays off until Show gives it a target texture.
        renderCamera.gameObject.SetActive(false);
    }

    void Update()
    {
        // Pushed every frame, so edits to outlineWidth take effect at once for shaders that read
        // this global.
        Shader.SetGlobalFloat("_ActorOutlineWidth", outlineWidth);        
    }

    public async void LoadHero(int id) //选择的角色，等于当前选中的头像
    {
        mCurHeroID = id;
        // mCurActor is never cleared here, so the server's hero overrides the request only before
        // any actor has become current. Example: a request for 3 with server id 7 loads 7 and
        // records 7. A server id of -1 keeps the requested id.
        if(mCurActor == null && id != SingletonObject<DataCenterHero>.Get().selectedHeroIDFromNet && SingletonObject<DataCenterHero>.Get().selectedHeroIDFromNet != -1 ) //第一次（打开界面）进来显示服务器上次登录的角色，之后一直显示的是当前点击选中的角色
        {
            id = SingletonObject<DataCenterHero>.Get().selectedHeroIDFromNet;
            mCurHeroID = id;
        }
        // Loads can overlap, so the list may hold several actors until LateUpdate trims it.
        Actor actor = await SingletonObject<ActorMgr>.Get().CreateActor(id);
        if (actor != null)
        {
            actor.transform.parent = transform;
            actor.transform.Reset();
            mActorList.Add(actor);
        }
    }

    void UpdateCurActor()
    {
        // There is no break, so if two actors share the id, the later one in the list wins.
        foreach(var v in mActorList)
        {
            if(v.actorInfo.id == mCurHeroID)
            {
                mCurActor = v;
            }
        }
        
        // If nothing has matched yet, the list is left alone, so an actor whose load finished
        // early is not destroyed.
        if (mCurActor != null)
        {
            // The loop iterates over a copy, because removing from mActorList while enumerating it
            // would throw.
            mTmpActorList.Clear();
            mTmpActorList.AddRange(mActorList);
            foreach (var v in mTmpActorList)
            {
                if (v != mCurActor)
                {
                    SingletonObject<ActorMgr>.Get().RemoveActorImmediate(v);
                    mActorList.Remove(v);
                }
            }
        }
    }
    void LateUpdate()
    {
        if(mActorList.Count > 0)
        {
            UpdateCurActor();
        }

    }

    public void IncRotation(float angle)
    {
        if(mCurActor != null)
        {
            mCurActor.transform.localRotation *= Quaternion.AngleAxis(angle, Vector3.up);
        }
    }

    public void ResetHeroTransform()
    {
        if(mCurActor != null)
        {
            mCurActor.transform.Reset();
        }
    }

    public void Show()
    {
        if (mRT == null)
        {
            // A 1024x1024 texture with a 24-bit depth buffer, made only when none is held, so
            // repeated Show calls reuse it.
            mRT = RenderTexture.GetTemporary(1024, 1024, 24);
            renderCamera.targetTexture = mRT;
        }

        renderCamera.gameObject.SetActive(true);
        ResetHeroTransform();
    }

    public void Hide()
    {
        // Releasing and nulling here lets the next Show allocate a fresh texture.
        if (mRT != null)
        {
            RenderTexture.ReleaseTemporary(mRT);
            renderCamera.targetTexture = null;
            mRT = null;
        }
        renderCamera.gameObject.SetActive(false);
    }
}
