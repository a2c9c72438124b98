// Stand-in for NGUI's NGUIMath (the helpers used here).
using UnityEngine;

public static class NGUIMath
{
    // The box, in trans's space, around the rectangles of all widgets at and below trans.
    public static Bounds CalculateRelativeWidgetBounds(Transform trans, bool considerInactive)
    {
        bool any = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>(considerInactive))
        {
            if (!considerInactive && !w.enabled)
                continue;
            foreach (Vector3 corner in w.localCorners)
            {
                Vector3 p = trans.InverseTransformPoint(w.transform.TransformPoint(corner));
                if (!any)
                {
                    min = max = p;
                    any = true;
                }
                else
                {
                    min = new Vector3(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y), System.Math.Min(min.z, p.z));
                    max = new Vector3(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y), System.Math.Max(max.z, p.z));
                }
            }
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }
}
