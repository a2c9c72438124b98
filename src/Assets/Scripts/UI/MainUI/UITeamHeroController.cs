/*
 * Keeps an ordered row of hero display actors built from skin IDs and renders them with
 * renderCamera into a 1542x786 temporary RenderTexture. Actor i sits at local z = positionPadding
 * * i. Insert, replace and remove keep mCurActors and those positions in step, calling
 * RepositionFrom from the first index whose slot changed. Show acquires the texture and resets the
 * camera. Hide releases the texture and deactivates the camera, which Awake also starts inactive.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;

public class UITeamHeroController : SingletonObject<UITeamHeroController>
{
    public Camera renderCamera;

    private RenderTexture mRT;
    /// <summary>
    /// List order is display order and defines each actor's z position.
    /// </summary>
    private List<Actor> mCurActors = new List<Actor>();
    public float positionPadding;

    public RenderTexture GetRT()
    {
        return mRT;
    }

    protected override void Awake()
    {
        base.Awake();
        renderCamera.gameObject.SetActive(false);
    }

    public int AddHero(int skinID)
    {
        // Appends at the end. Returns the new index, or -1 if the actor could not be created.
        return InsertHero(mCurActors.Count, skinID);
    }

    public int InsertHero(int index, int skinID)
    {
        // index may equal Count, which appends. Any other out-of-range index returns -1 without
        // creating an actor.
        if (index < 0 || index > mCurActors.Count)
        {
            return -1;
        }

        // 创建当前英雄的专属人形
        var actor = ActorMgr.Get().CreateActorDisplayBySkinID(skinID);
        if (actor != null)
        {
            actor.transform.parent = transform;
            actor.transform.Reset();
            // Every actor is turned 90 degrees about the Y axis.
            actor.transform.localRotation = Quaternion.Euler(0, 90, 0);
            mCurActors.Insert(index, actor);
            // Only actors from index onward move. Example: padding 2 and an insert at 1 into three
            // actors puts the new one at z=2 and pushes the old 1 and 2 to z=4 and z=6.
            RepositionFrom(index);
            return index;
        }
        return -1;
    }

    public void ReplaceHero(int index, int newSkinID)
    {
        if (index < 0 || index >= mCurActors.Count)
        {
            return;
        }

        // 创建当前英雄的专属人形
        var actor = ActorMgr.Get().CreateActorDisplayBySkinID(newSkinID);
        if (actor != null)
        {
            actor.transform.parent = transform;
            actor.transform.Reset();
            actor.transform.localRotation = Quaternion.Euler(0, 90, 0);
            // Indices do not change, so the new actor simply takes the old one's position instead
            // of calling RepositionFrom.
            actor.transform.localPosition = mCurActors[index].transform.localPosition;

            var old = mCurActors[index];
            mCurActors[index] = actor;
            // The old actor is removed only after creation succeeds, so a failed creation leaves
            // the slot untouched.
            ActorMgr.Get().RemoveActorImmediate(old);
        }
    }

    public void RemoveHero(int index)
    {
        if (index < 0 || index >= mCurActors.Count)
        {
            return;
        }

        // Computed before RemoveAt, because removing the last actor leaves no later actor to
        // shift.
        bool needReposition = index < mCurActors.Count - 1;
        var actor = mCurActors[index];
        mCurActors.RemoveAt(index);
        ActorMgr.Get().RemoveActorImmediate(actor);

        if (needReposition)
        {
            RepositionFrom(index);
        }
    }

    public void ClearHero()
    {
        // Destroys every actor through ActorMgr before dropping the list references.
        for (int i = 0; i < mCurActors.Count;i++)
        {
            ActorMgr.Get().RemoveActorImmediate(mCurActors[i]);
        }
        mCurActors.Clear();
    }

    //修改相机位置
    public void UpdateCameraPos(float inputValue)
    {
        // Moves the camera along local X only, at 0.75 per input unit; input 4 gives x=3. The next
        // Show resets this.
        renderCamera.gameObject.transform.localPosition = new Vector3(inputValue * 0.75f, 0, 0);
    }

    public void RepositionFrom(int index)
    {
        // Out-of-range index, including one equal to Count, does nothing.
        if (index < 0 || index >= mCurActors.Count)
        {
            return;
        }

        for (int i = index;i < mCurActors.Count; i++)
        {
            mCurActors[i].gameObject.transform.localPosition = new Vector3(0, 0, (positionPadding * i));
        }
    }

    public void ResetCameraTransform()
    {
        renderCamera.gameObject.transform.Reset();
    }

    public void Show()
    {
        if (mRT == null)
        {
            mRT = RenderTexture.GetTemporary(1542, 786, 24);
            renderCamera.targetTexture = mRT;
        }

        renderCamera.gameObject.SetActive(true);
        ResetCameraTransform();
    }

    public void Hide()
    {
        if (mRT != null)
        {
            RenderTexture.ReleaseTemporary(mRT);
            mRT = null;
            renderCamera.targetTexture = null;
        }

        renderCamera.gameObject.SetActive(false);
    }
}
