// Stand-in for NGUI's UIPanel: depth and sorting order, alpha, and the clip region (a rectangle with an offset).
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
    static readonly List<UIPanel> sList = new List<UIPanel>();

    public int depth;
    public bool useSortingOrder;
    public int sortingOrder;
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    public Vector2 clipOffset;
    public Vector4 baseClipRegion;

    float mAlpha = 1f;
    readonly UIDrawCall mDrawCall = new UIDrawCall();

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    void OnEnable() { sList.Add(this); }

    void OnDisable() { sList.Remove(this); }

    // Center (x, y) and size (z, w) of the visible area in the panel's space; unclipped panels show the screen.
    public Vector4 finalClipRegion
    {
        get
        {
            Vector4 r = clipping == UIDrawCall.Clipping.None
                ? new Vector4(0f, 0f, Screen.width, Screen.height)
                : baseClipRegion;
            r.x += clipOffset.x;
            r.y += clipOffset.y;
            return r;
        }
    }

    public float width { get { return finalClipRegion.z; } }

    // Panels render in depth order, each one queue after the previous, from 3000.
    internal UIDrawCall drawCall
    {
        get
        {
            int rank = 0;
            foreach (UIPanel p in sList)
                if (p != this && p.depth < depth)
                    rank++;
            mDrawCall.renderQueue = 3000 + rank;
            return mDrawCall;
        }
    }
}
