// Stand-in for BezierSolution's BezierSpline: a smooth cubic Bezier spline through the positions of its child transforms (its points),
// with handles set automatically (Catmull-Rom style); GetPoint(t) walks it from the first point (t = 0) to the last (t = 1).
using System.Collections.Generic;
using UnityEngine;

namespace BezierSolution
{
    public class BezierSpline : MonoBehaviour
    {
        private List<Transform> mPoints;

        // Takes the child transforms again as the spline's points.
        public void Refresh()
        {
            mPoints = new List<Transform>();
            for (int i = 0; i < transform.childCount; ++i)
            {
                mPoints.Add(transform.GetChild(i));
            }
        }

        public Vector3 GetPoint(float normalizedT)
        {
            if (mPoints == null)
            {
                Refresh();
            }
            int count = mPoints.Count;
            if (count == 0)
            {
                return transform.position;
            }
            if (count == 1)
            {
                return mPoints[0].position;
            }
            float t = Mathf.Clamp01(normalizedT) * (count - 1);
            int segment = Mathf.Min((int)t, count - 2);
            t -= segment;

            Vector3 p0 = mPoints[segment].position;
            Vector3 p1 = mPoints[segment + 1].position;
            Vector3 before = segment > 0 ? mPoints[segment - 1].position : p0;
            Vector3 after = segment + 2 < count ? mPoints[segment + 2].position : p1;
            Vector3 c0 = p0 + (p1 - before) / 6f;
            Vector3 c1 = p1 - (after - p0) / 6f;

            float u = 1f - t;
            return u * u * u * p0 + 3f * u * u * t * c0 + 3f * u * t * t * c1 + t * t * t * p1;
        }
    }
}
