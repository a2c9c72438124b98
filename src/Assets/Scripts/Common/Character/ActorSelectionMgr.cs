/*
 * Tracks the actor under the mouse and the selected actor, calling their enter/leave and
 * select/deselect hooks when either changes. During battle, each frame raycasts from the mouse
 * onto actor bounds to update the hover.
 */
using UnityEngine;

public class ActorSelectionMgr : SingletonObject<ActorSelectionMgr>
{
    private Actor mMouseOverActor;

    private Actor mSelectedActor;

    public Actor GetMouseOverActor()
    {
        return mMouseOverActor;
    }

    /// <summary>
    /// Returns at once when unchanged, so hover hooks fire only on real transitions.
    /// </summary>
    public void SetMouseOverActor(Actor value)
    {
        if (mMouseOverActor == value)
        {
            return;
        }
        if (mMouseOverActor != null)
        {
            mMouseOverActor.OnMouseOverLeave();
        }
        mMouseOverActor = value;
        if (mMouseOverActor != null)
        {
            mMouseOverActor.OnMouseOverEnter();
        }
    }

    public Actor GetSelectedActor()
    {
        return mSelectedActor;
    }

    /// <summary>
    /// Always calls OnDisSelect and then OnSelect, even when the same actor is selected again.
    /// </summary>
    public void SetSelectecActor(Actor value)
    {
        if (mSelectedActor != null)
        {
            mSelectedActor.OnDisSelect();
        }
        mSelectedActor = value;
        if (mSelectedActor != null)
        {
            mSelectedActor.OnSelect();
        }
    }

    /// <summary>
    /// Drops both references without calling the leave or deselect hooks; OnActorRemoved does the
    /// same for a single actor.
    /// </summary>
    public void Clear()
    {
        mMouseOverActor = null;
        mSelectedActor = null;
    }

    public void OnActorRemoved(Actor actor)
    {
        if (mMouseOverActor == actor)
        {
            mMouseOverActor = null;
        }
        if (mSelectedActor == actor)
        {
            mSelectedActor = null;
        }
    }

    private float mLastMouseOverTime = 0f;//新加：判断上次选中的怪物时间
    private void UpdateMouseOverActor()
    {
        if (Camera.main == null)
        {
            return;
        }
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit raycastHit;
        Actor actor = null;
        if (UtilPhy.Raycast(ray, "ActorBound", out raycastHit))
        {
            ActorNodeBound component = raycastHit.transform.GetComponent<ActorNodeBound>();
            if (component != null)
            {
                actor = component.actor;
            }
        }
        // Hovering a dead actor leaves the current hover unchanged.
        if (actor != null && actor.isDied)
        {
            return;
        }
        if (actor != null)//新加：记录一下最近怪物时间
            mLastMouseOverTime = Time.time;
        // After the hit is lost, the old hover is kept for 0.2 s: with the last hit at 5.00 s it
        // is kept at 5.15 s and cleared at 5.25 s.
        if ((actor == null) && (Time.time - mLastMouseOverTime < 0.2f))
            return;
        SetMouseOverActor(actor);
    }

    private void Update()
    {
        if (SingletonObject<LevelStartor>.Get().domain == LevelStartor.EDomain.Battle)
        {
            UpdateMouseOverActor();
        }
    }
}
