using UnityEngine;

/// <summary>
/// 链接
/// </summary>
public class BuffEffect_链接 :BuffEffect
{
    LineLinker mLink;
    public override void Enter()
    {
        ResLoader.LoadFromAllAsync<LineLinker>("Prefabs",info.a.strValue, (LineLinker link) =>
        {
            mLink = link;
        });
    }

    public override void Leave()
    {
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
