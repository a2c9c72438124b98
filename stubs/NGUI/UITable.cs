// Stand-in for NGUI's UITable: lays its active children out in rows of 'columns' cells (0 = one row), each cell as big as the widgets below the child, aligned in its cell by 'pivot'.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public int columns;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public Comparison<Transform> onCustomSort;
    public bool repositionNow;

    void Start() { Reposition(); }

    void LateUpdate()
    {
        if (repositionNow)
            Reposition();
    }

    public void Reposition()
    {
        repositionNow = false;
        var children = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform c = transform.GetChild(i);
            if (c.gameObject.activeSelf)
                children.Add(c);
        }
        // This sort runs whenever onCustomSort is set, while NGUI's UITable uses it only when its
        // sorting is Custom.
        if (onCustomSort != null)
            children.Sort(onCustomSort);

        int cols = columns > 0 ? columns : Math.Max(1, children.Count);
        int rows = (children.Count + cols - 1) / cols;
        var bounds = new Bounds[children.Count];
        var colWidth = new float[cols];
        var rowHeight = new float[Math.Max(1, rows)];
        for (int i = 0; i < children.Count; i++)
        {
            bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(children[i], true);
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], bounds[i].size.x);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], bounds[i].size.y);
        }

        // Unlike NGUI's UITable, this stub has no padding and no up direction: rows always run
        // downward from the table's origin.
        Vector2 po = UIWidget.PivotOffset(pivot);
        float y = 0f;
        for (int r = 0; r < rows; r++)
        {
            float x = 0f;
            for (int c = 0; c < cols && r * cols + c < children.Count; c++)
            {
                int i = r * cols + c;
                Bounds b = bounds[i];
                float px = x + (colWidth[c] - b.size.x) * po.x - b.min.x;
                float py = y - (rowHeight[r] - b.size.y) * (1f - po.y) - b.max.y;
                Transform t = children[i];
                t.localPosition = new Vector3(px, py, t.localPosition.z);
                x += colWidth[c];
            }
            y -= rowHeight[r];
        }
    }
}
