/*
 * Shows a line prefab, named by info.a, between the buff's releaser and the affected actor while
 * the effect lasts.
 */
using UnityEngine;

/// <summary>
/// 链接
/// </summary>
public class BuffEffect_链接 :BuffEffect
{
    LineLinker mLink;
    int mLoads;
    public override void Enter()
    {
        // mLoads acts as a generation counter that both Enter and Leave raise, so a load that
        // finishes late sees a mismatch and destroys its object. If Enter captures 1 and Leave
        // then makes it 2, the callback for load 1 destroys the link.
        int load = ++mLoads;
        ResLoader.LoadFromAllAsync<LineLinker>("Prefabs",info.a.strValue, (LineLinker link) =>
        {
            if (load != mLoads)
            {
                if (link != null)
                {
                    ResLoader.DestroyObject(link.gameObject);
                }
                return;
            }
            mLink = link;
        });
    }

    public override void Leave()
    {
        mLoads++;
        if(mLink != null)
        {
            ResLoader.DestroyObject(mLink.gameObject);
            mLink = null;
        }
    }

    public override void Update()
    {
        if(buff != null && buff.releaser!=null && actor != null && mLink != null)
        {
            mLink.SetFromPos(buff.releaser.nodeModel.GetSlot(EActorSlot.Body).position);
            mLink.SetToPos(actor.nodeModel.GetSlot(EActorSlot.Body).position);
        }
    }   
}
