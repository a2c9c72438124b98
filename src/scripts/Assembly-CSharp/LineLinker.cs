/*
 * Sets the two ends of a line renderer, index 0 as start and index 1 as end, and moves an optional
 * tail effect to the end point.
 */
using UnityEngine;

public class LineLinker : MonoBehaviour
{
    public LineRenderer lineRender;
    public GameObject tailEffect;

    public void SetFromPos(Vector3 pos)
    {
        lineRender.SetPosition(0, pos);
    }

    public void SetToPos(Vector3 pos)
    {
        lineRender.SetPosition(1, pos);
        if (tailEffect != null)
        {
            tailEffect.transform.position = pos;
        }
    }
}
