/*
 * Base for composite nodes. Awake gathers BTNode components from direct children, the remembered
 * running index lets the next Do resume at that child, and cdTime gives the container its own
 * cooldown. Success or Running reactivates the container's game object and stamps the open time,
 * and Update deactivates it once more than three seconds pass without reopening.
 */
using System.Collections.Generic;
using UnityEngine;

public class BTNodeContainer : BTNode
{
    public float cdTime;

    protected int mRunningNodeIndex = 0;

    protected float mEnterCDTime;

    protected List<BTNode> mChildren = new List<BTNode>();

    private float mLastOpenTime;

    protected virtual void Awake()
    {
        // Only direct children are taken, in hierarchy order, which sets the order subclasses
        // evaluate them in.
        for (var i = 0; i < transform.childCount; ++i)
        {
            var node = transform.GetChild(i).GetComponent<BTNode>();
            if (node != null)
            {
                mChildren.Add(node);
            }
        }
    }

    protected virtual void Update()
    {
        // E.g. opened at 10 s, it is deactivated by the first Update after 13 s unless reopened.
        if (Time.time - mLastOpenTime > 3f)
        {
            CloseNode();
        }
    }

    public virtual void OpenNode()
    {
        gameObject.SetActive(true);
        mLastOpenTime = Time.time;
    }

    public virtual void CloseNode()
    {
        gameObject.SetActive(false);
    }

    protected void OnReturnSuccess()
    {
        OpenNode();
        mRunningNodeIndex = 0;
        EnterCD();
    }

    protected void OnReturnRunning(int i)
    {
        OpenNode();
        mRunningNodeIndex = i;
    }

    protected void OnReturnFailed()
    {
        mRunningNodeIndex = 0;
    }

    /// <summary>
    /// A cdTime of 0 or less disables the cooldown, so no stamp is taken.
    /// </summary>
    protected void EnterCD()
    {
        if (cdTime > 0)
        {
            mEnterCDTime = Time.time;
        }
    }

    /// <summary>
    /// Restarts the cooldown of this container and of every nested container below it.
    /// </summary>
    public void ResetCD()
    {
        EnterCD();
        foreach (var child in mChildren)
        {
            BTNodeContainer container = child as BTNodeContainer;
            if (container != null)
            {
                container.ResetCD();
            }
        }
    }

    public override bool IsCooling()
    {
        return cdTime > 0 && Time.time - mEnterCDTime < cdTime;
    }
}
