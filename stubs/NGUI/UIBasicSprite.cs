// Stand-in for NGUI's UIBasicSprite: how a sprite or texture would be laid out (type, flip, fill, borders). Nothing is drawn.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    /// <summary>
    /// NGUI's enums have more members than these, such as Tiled and Filled sprite types and the
    /// other flips and fill directions.
    /// </summary>
    public enum Type { Simple, Sliced, Advanced }

    public enum FillDirection { Radial360 }

    public enum AdvancedType { Sliced }

    public enum Flip { Nothing }

    public Type type = Type.Simple;
    public Flip flip = Flip.Nothing;
    public FillDirection fillDirection = FillDirection.Radial360;
    public bool invert;
    public AdvancedType centerType = AdvancedType.Sliced;
    public AdvancedType leftType = AdvancedType.Sliced;
    public AdvancedType rightType = AdvancedType.Sliced;
    public AdvancedType bottomType = AdvancedType.Sliced;
    public AdvancedType topType = AdvancedType.Sliced;

    float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }

    // Border sizes: left (x), bottom (y), right (z), top (w).
    public virtual Vector4 border { get; set; }

    public bool hasBorder
    {
        get { Vector4 b = border; return b.x != 0f || b.y != 0f || b.z != 0f || b.w != 0f; }
    }

    public virtual float pixelSize { get { return 1f; } }

    public virtual bool premultipliedAlpha { get { return false; } }

    // A sliced sprite cannot be smaller than its borders.
    public int minWidth
    {
        get
        {
            Vector4 b = border;
            int w = (int)System.Math.Round((b.x + b.z) * pixelSize);
            // An odd border sum stays odd here, while NGUI's sprites round it up to the next even
            // size.
            return Mathf.Max(2, (type == Type.Sliced || type == Type.Advanced) ? w : 0);
        }
    }

    public int minHeight
    {
        get
        {
            Vector4 b = border;
            int h = (int)System.Math.Round((b.y + b.w) * pixelSize);
            return Mathf.Max(2, (type == Type.Sliced || type == Type.Advanced) ? h : 0);
        }
    }
}
