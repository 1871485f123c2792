// Stand-in for the A* Pathfinding Project's AIPath, Seeker, Path and Guid: straight-line paths on
// open ground, written from what the game's scripts call.
using System;
using UnityEngine;

namespace Pathfinding
{
    /// <summary>Walks a straight path to target, renewed every repathRate seconds while path updates are on.</summary>
    public class AIPath : MonoBehaviour
    {
        public Transform target;
        public bool canMove = true;
        public float speed = 3;
        public float repathRate = 0.5f;
        public float endReachedDistance = 0.2f;

        protected Transform tr;
        protected CharacterController controller;
        protected UnityEngine.Object navController;
        protected Vector3 targetDirection;

        private bool canSearch, hasPath, targetReached;
        private Vector3 pathEnd;
        private float lastRepath = float.NegativeInfinity;

        protected virtual void Awake()
        {
            tr = transform;
            controller = GetComponent<CharacterController>();
        }

        protected virtual void Start()
        {
            SearchPath();
        }

        /// <summary>Turns path updates on.</summary>
        public virtual void OnEnable()
        {
            canSearch = true;
        }

        /// <summary>Turns path updates off and drops the path.</summary>
        public virtual void OnDisable()
        {
            canSearch = false;
            hasPath = false;
        }

        /// <summary>A new path to the target's position; with no target, none.</summary>
        public virtual void SearchPath()
        {
            lastRepath = Time.time;
            hasPath = target != null;
            if (hasPath)
            {
                pathEnd = target.position;
                targetReached = false;
            }
        }

        public virtual void OnTargetReached() { }

        public virtual Vector3 GetFeetPosition()
        {
            return tr.position;
        }

        /// <summary>The velocity toward the path's end; sets targetDirection.</summary>
        protected Vector3 CalculateVelocity(Vector3 currentPosition)
        {
            if (canSearch && Time.time - lastRepath >= repathRate) SearchPath();
            if (!hasPath || !canMove) return Vector3.zero;
            var direction = pathEnd - currentPosition;
            direction.y = 0;
            if (direction.magnitude <= endReachedDistance)
            {
                if (!targetReached)
                {
                    targetReached = true;
                    OnTargetReached();
                }
                return Vector3.zero;
            }
            targetDirection = direction;
            return direction.normalized * speed;
        }

        protected void RotateTowards(Vector3 direction)
        {
            if (direction.x != 0 || direction.z != 0)
                tr.rotation = Quaternion.Euler(0, (float)(Math.Atan2(direction.x, direction.z) * 180 / Math.PI), 0);
        }
    }

    public class Seeker : MonoBehaviour { }

    public class Path
    {
        public Path next;
    }
}

namespace Pathfinding.Util
{
    public struct Guid
    {
        private readonly System.Guid value;

        private Guid(System.Guid value) { this.value = value; }

        public static Guid NewGuid() { return new Guid(System.Guid.NewGuid()); }

        public override string ToString() { return value.ToString("N"); }
    }
}
