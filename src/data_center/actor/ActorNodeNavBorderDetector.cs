/*
 * Estimates how much open navmesh surrounds an actor and picks escape points from it. Every 0.5
 * seconds, Start probes eight directions (four axes and four diagonals) and weights each by how
 * far the navmesh reaches before its border. It stores the weighted average of the probe points as
 * mCenter, and the distance from there to the nearest navmesh edge as mRadius. FindRandPos samples
 * around that center. FindDashPoint probes again with enemy distances to choose a dash target that
 * has room and stays away from enemies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class ActorNodeNavBorderDetector : ActorSubNode
{
    /// <summary>
    /// Probe length cap, so open distance beyond 5 units counts as fully open.
    /// </summary>
    private float mRange = 5;
    /// <summary>
    /// Distance from mCenter to the closest navmesh edge, clamped to 0..mRange; it stays 0 until
    /// the first pass finishes.
    /// </summary>
    private float mRadius;
    /// <summary>
    /// One probe result: the reachable point, its openness weight in 0..1 and, when requested, the
    /// distance from that point to the nearest enemy.
    /// </summary>
    private struct PointInfo
    {
        public Vector3 point;
        public float w;
        public float enemyDistance;
    };
    private Vector3 mVecR = new Vector3(1, 0, 0);
    private Vector3 mVecL = new Vector3(-1, 0, 0);
    private Vector3 mVecU = new Vector3(0, 0, 1);
    private Vector3 mVecD = new Vector3(0, 0, -1);
    private List<PointInfo> mCollidePoints = new List<PointInfo>();
    private Vector3 mCenter = Vector3.zero;

    IEnumerator Start()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            mCenter = Vector3.zero;
            mCollidePoints.Clear();
            CheckPoint(mVecR);
            CheckPoint(mVecL);
            CheckPoint(mVecU);
            CheckPoint(mVecD);
            CheckPoint(mVecR + mVecD);
            CheckPoint(mVecR + mVecU);
            CheckPoint(mVecL + mVecD);
            CheckPoint(mVecL + mVecU);
            float totalW = 0;
            foreach (PointInfo pInfo in mCollidePoints)
            {
                totalW += pInfo.w;
            }
            foreach (PointInfo pInfo in mCollidePoints)
            {
                // The weighted average pulls the center toward open directions, so a probe with
                // weight 1 counts twice as much as one with weight 0.5.
                mCenter += (pInfo.point * pInfo.w);
            }
            mCenter /= totalW;


            NavMeshHit info;
            if (NavMesh.FindClosestEdge(mCenter, out info, 16777215))
            {
                mRadius = Mathf.Clamp(Util.VecDis(mCenter, info.position), 0, mRange);
            }
        }
    }

    private PointInfo _CheckPoint(Vector3 p, bool calcEnemyWeight)
    {
        // Diagonal vectors such as (1,0,1) are normalized here so every probe has unit length.
        Vector3 dir = p.normalized;
        // The weight is the reach divided by mRange, clamped to 0..1, and the point lies that far
        // along dir. A border 2.5 units away gives weight 0.5 and a point 2.5 units out, while an
        // open side gives weight 1 and a point 5 units out.
        float weight = Mathf.Clamp01(Util.VecDis(FindBorder(actor.GetPos(), dir), actor.GetPos()) / mRange);
        PointInfo info;
        info.point = actor.GetPos() + dir * weight * mRange;
        info.w = weight;
        info.enemyDistance = 0;
        if (calcEnemyWeight)
        {
            float searchRange = 100;
            Actor enemy = SingletonObject<ActorMgr>.Get().FindNearestEnemy(actor, info.point, searchRange, false);
            if (enemy != null)
            {
                info.enemyDistance = Util.VecDis(info.point, enemy.GetPos());
            }
            else
            {
                // When no enemy is found within searchRange, the distance counts as 100, the same
                // as the search limit.
                info.enemyDistance = 100;
            }
        }
        return info;
    }

    private void CheckPoint(Vector3 p)
    {
        mCollidePoints.Add(_CheckPoint(p, false));
    }

    private Vector3 FindBorder(Vector3 from, Vector3 dir)
    {
        // Casts up to 1000 units. A hit returns the border point; otherwise the ray's end is
        // returned, so that direction counts as fully open.
        Vector3 to = from + dir * 1000;
        dir.y = 0;
        NavMeshHit navInfo;
        if (NavMesh.Raycast(from, to, out navInfo, 16777215))
        {
            return navInfo.position;
        }
        else
        {
            return to;
        }
    }

    public Vector3 FindRandPos(float r)
    {
        // The radius is capped by mRadius, so an r larger than the free space around the center is
        // cut down.
        return Util.RandPos(mCenter, Mathf.Min(r, mRadius));
    }

    public Vector3 FindDashPoint()
    {
        // The current facing is accepted when at least half of mRange (2.5 units) is open and the
        // nearest enemy is 4 or more units from the landing point.
        var p = _CheckPoint(actor.GetForwardDir(), true);
        // 若朝向为最佳方向直接选择
        if (p.w >= 0.5f && p.enemyDistance >= 4)
        {
            return p.point;
        }

        PointInfo dashInfo;
        dashInfo.point = Vector3.zero;
        dashInfo.enemyDistance = 0;
        dashInfo.w = 0;
        var pointList = new List<PointInfo>();
        pointList.Add(_CheckPoint(mVecR, true));
        pointList.Add(_CheckPoint(mVecL, true));
        pointList.Add(_CheckPoint(mVecU, true));
        pointList.Add(_CheckPoint(mVecD, true));
        pointList.Add(_CheckPoint(mVecR + mVecD, true));
        pointList.Add(_CheckPoint(mVecR + mVecU, true));
        pointList.Add(_CheckPoint(mVecL + mVecD, true));
        pointList.Add(_CheckPoint(mVecL + mVecU, true));
        // Relaxes the filters in three tiers and picks at random from the first tier that yields
        // any point. The tiers are weight above 0.6 with enemies beyond 5, then weight above 0.3
        // beyond 5, then weight above 0.3 beyond 3.
        var pList = FindDashPoint(pointList, 0.6f, 5, ref dashInfo);
        if (pList.Count > 0)
        {
            return pList[UnityEngine.Random.Range(0, pList.Count)].point;
        }
        pList = FindDashPoint(pointList, 0.3f, 5, ref dashInfo);
        if (pList.Count > 0)
        {
            return pList[UnityEngine.Random.Range(0, pList.Count)].point;
        }
        pList = FindDashPoint(pointList, 0.3f, 3, ref dashInfo);
        if (pList.Count > 0)
        {
            return pList[UnityEngine.Random.Range(0, pList.Count)].point;
        }
        // 实在没找到就选择离敌人最远的方向闪动
        return FindDashPointFartest(pointList);

    }

    /// <summary>
    /// Keeps only points strictly above both thresholds, in the same order as pointList.
    /// </summary>
    private List<PointInfo> FindDashPoint(List<PointInfo> pointList, float w, float dis, ref PointInfo result)
    {
        List<PointInfo> pList = new List<PointInfo>();
        foreach (var p in pointList)
        {
            if (p.w > w && p.enemyDistance > dis)
            {
                pList.Add(p);
            }
        }
        return pList;
    }
    private Vector3 FindDashPointFartest(List<PointInfo> pointList)
    {
        float maxEnemyDis = 0;
        // The default, used when no probe has an enemy distance above 0, is one unit behind the
        // actor.
        Vector3 maxPoint = actor.GetPos() - actor.GetForwardDir();
        foreach (var p in pointList)
        {
            if (p.enemyDistance > maxEnemyDis)
            {
                maxEnemyDis = p.enemyDistance;
                maxPoint = p.point;
            }
        }
        return maxPoint;
    }
}
