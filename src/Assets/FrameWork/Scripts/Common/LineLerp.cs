/*
 * Stores a polyline and returns the point at a given fraction of its total length, along with the
 * direction of the segment that contains that point.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineLerp
{
    List<Vector3> mPoints = new List<Vector3>();
    public float maxLength { get { return mMaxLength; } }
    private float mMaxLength = 0.0f;

    public int count { get { return mPoints.Count; } }

    public void AddPoint(Vector3 p)
    {
        if (mPoints.Count > 0)
        {
            // Length accumulates segment by segment, so maxLength is the path length, not the
            // straight distance from the first point to the last.
            mMaxLength += Util.VecDis(p, mPoints[mPoints.Count - 1]);
        }
        mPoints.Add(p);
    }

    public Vector3 GetPoint(float w, ref Vector3 dir)
    {
        // Exact 0 and 1 return early, and at 1 dir is left untouched. The 0 case and the fallback
        // both need at least two points.
        if (w == 0.0f)
        {
            dir = (mPoints[1] - mPoints[0]).normalized;
            return mPoints[0];
        }
        else if (w == 1.0f)
            return mPoints[mPoints.Count - 1];

        float dis = mMaxLength * w;
        float sum = 0.0f;
        for (int i = 0; i < mPoints.Count - 1; ++i)
        {
            Vector3 p1 = mPoints[i];
            Vector3 p2 = mPoints[i + 1];
            float d = Util.VecDis(p2, p1);
            // Skips whole segments until the target distance falls inside one. With segment
            // lengths 2 and 3 and w=0.5, dis is 2.5: the first segment is skipped (2<2.5), and the
            // result lies 0.5 along the second.
            if (sum + d < dis)
            {
                sum += d;
                continue;
            }
            else
            {
                float d2 = dis - sum;
                dir = (p2 - p1).normalized;
                return p1 + dir * d2;
            }
        }

        // Reached when every segment is skipped, as with w above 1, and then returns the start
        // point.
        dir = (mPoints[1] - mPoints[0]).normalized;
        return mPoints[0];
    }
}
