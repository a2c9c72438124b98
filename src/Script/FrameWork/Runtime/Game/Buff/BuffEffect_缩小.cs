/*
 * Shrinks the model to its base scale times info.a to the power of the layer, so 1 × 0.8² gives
 * 0.64; Leave restores the base scale.
 */
using UnityEngine;

/// <summary>
/// 缩小
/// </summary>
public class BuffEffect_缩小 :BuffEffect
{
    public override void Enter()
    {
        if(actor != null)
        {
            actor.nodeModel.transform.localScale = Vector3.one * actor.actorInfo.scale * Mathf.Pow(info.a.floatValue, buff.layer);
        }
    }

    public override void Leave()
    {
        if (actor != null)
        {
            actor.nodeModel.transform.localScale = Vector3.one*actor.actorInfo.scale;
        }
    }
}
