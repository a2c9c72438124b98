// Stand-in for UnityEngine.AI: NavMesh (an open floor bounded by the level's walls: every point is walkable, rays stop at the walls), NavMeshHit, NavMeshData, NavMeshObstacle and NavMeshAgent (walks straight to its destination at its speed, frame by frame).
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public enum ObstacleAvoidanceType
    {
        NoObstacleAvoidance = 0,
        LowQualityObstacleAvoidance = 1,
    }

    public struct NavMeshHit
    {
        public Vector3 position;
        public Vector3 normal;
    }

    // Baked navigation data (an asset); here a placeholder.
    public class NavMeshData : Object
    {
    }

    // No mesh is baked here: the floor is open, its edges are the level's wall colliders.
    public static class NavMesh
    {
        static readonly List<NavMeshData> sData = new List<NavMeshData>();

        public static void AddNavMeshData(NavMeshData data)
        {
            if (data != null)
                sData.Add(data);
        }

        public static void RemoveAllNavMeshData()
        {
            sData.Clear();
        }

        // The nearest walkable point: the point itself.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }

        // Walks from source toward target; true when an edge stops it first: the floor's edges are the level's walls, the
        // colliders on the "RPG_Obstacle" layer. hit.position is where the walk stops, hit.normal points back from the wall.
        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = targetPosition };
            Vector3 along = targetPosition - sourcePosition;
            along.y = 0f;
            float distance = along.magnitude;
            int wall = LayerMask.NameToLayer("RPG_Obstacle");
            RaycastHit wallHit;
            if (distance < 1e-4f || wall < 0 || !Physics.Raycast(new Ray(sourcePosition, along / distance), out wallHit, distance, 1 << wall))
                return false;
            hit.position = new Vector3(wallHit.point.x, sourcePosition.y, wallHit.point.z);
            hit.normal = -along / distance;
            return true;
        }

        // There is no edge on an open floor.
        public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return false;
        }
    }

    public class NavMeshObstacle : Behaviour
    {
    }

    // A MonoBehaviour here so that the frame loop's Update walks it.
    public class NavMeshAgent : MonoBehaviour
    {
        Vector3 mDestination;
        bool mHasPath;

        public float radius = 0.5f;
        public float height = 2f;
        public float speed = 3.5f;
        public float acceleration = 8f;
        public float angularSpeed = 120f;
        public ObstacleAvoidanceType obstacleAvoidanceType = ObstacleAvoidanceType.LowQualityObstacleAvoidance;
        public int avoidancePriority = 50;
        public bool isStopped;

        public Vector3 destination
        {
            get { return mHasPath ? mDestination : transform.position; }
        }

        public bool hasPath { get { return mHasPath; } }

        // The next corner of the path; a straight path has only the destination.
        public Vector3 steeringTarget { get { return destination; } }

        public float remainingDistance { get { return mHasPath ? (mDestination - transform.position).magnitude : 0f; } }

        public bool SetDestination(Vector3 target)
        {
            mDestination = target;
            mHasPath = true;
            return true;
        }

        public void ResetPath()
        {
            mHasPath = false;
        }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            mHasPath = false;
            return true;
        }

        void Update()
        {
            Step(Time.deltaTime);
        }

        // One frame of walking: straight toward the destination at speed, turning to face it; the path ends on arrival.
        void Step(float deltaTime)
        {
            if (!mHasPath || isStopped)
                return;
            Vector3 pos = transform.position;
            Vector3 to = mDestination - pos;
            float dist = to.magnitude;
            float step = speed * deltaTime;
            if (dist <= step || dist < 1e-4f)
            {
                transform.position = mDestination;
                mHasPath = false;
                return;
            }
            Vector3 dir = to / dist;
            transform.position = pos + dir * step;
            if (angularSpeed > 0f && (dir.x != 0f || dir.z != 0f))
                transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0f, dir.z));
        }

    }
}
