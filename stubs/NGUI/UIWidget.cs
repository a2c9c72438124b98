// Stand-in for NGUI's UIWidget: a rectangle with size, depth and color, its pivot at the center. Nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Center }

    public Color color = Color.white;
    public int depth;

    protected int mWidth = 100;
    protected int mHeight = 100;
    Material mMaterial;

    public int width
    {
        get { return mWidth; }
        set { if (mWidth != value) { mWidth = value; OnResize(); } }
    }

    public int height
    {
        get { return mHeight; }
        set { if (mHeight != value) { mHeight = value; OnResize(); } }
    }

    // Called when width or height was set from outside.
    protected virtual void OnResize() { }

    public override float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    public virtual Material material
    {
        get { return mMaterial; }
        set { mMaterial = value; }
    }

    // The panel this widget belongs to (nearest in its parents).
    internal UIPanel panel { get { return gameObject != null ? GetComponentInParent<UIPanel>() : null; } }

    // Alpha of the widget times the alpha of every panel above it.
    internal float finalAlpha
    {
        get
        {
            float a = alpha;
            for (Transform t = transform; t != null; t = t.parent)
            {
                UIPanel p = t.GetComponent<UIPanel>();
                if (p != null)
                    a *= p.alpha;
            }
            return a;
        }
    }

    public bool isVisible
    {
        get { return enabled && gameObject.activeInHierarchy && finalAlpha > 0.001f; }
    }

    // The draw call of the widget's panel (it would render the widget), null outside a panel.
    public UIDrawCall drawCall
    {
        get
        {
            UIPanel p = panel;
            return p != null ? p.drawCall : null;
        }
    }

    // 0..1 position of the pivot inside the rectangle, x from the left, y from the bottom.
    internal static Vector2 PivotOffset(Pivot p)
    {
        return p == Pivot.TopLeft ? new Vector2(0f, 1f) : new Vector2(0.5f, 0.5f);
    }

    // Corners in the widget's local space: bottom-left, top-left, top-right, bottom-right.
    public Vector3[] localCorners
    {
        get
        {
            float x0 = -0.5f * mWidth, y0 = -0.5f * mHeight;
            float x1 = x0 + mWidth, y1 = y0 + mHeight;
            return new Vector3[]
            {
                new Vector3(x0, y0, 0f),
                new Vector3(x0, y1, 0f),
                new Vector3(x1, y1, 0f),
                new Vector3(x1, y0, 0f),
            };
        }
    }
}
