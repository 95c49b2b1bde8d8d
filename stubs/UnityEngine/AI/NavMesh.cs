// Stand-in for UnityEngine.AI.NavMesh, NavMeshHit, NavMeshAgent and NavMeshObstacle (Unity
// engine). The 3-D scenes are not part of the code, so the ground is taken as one flat walkable
// plane: every point samples onto itself and an agent walks straight to its destination at its
// speed, one step per frame.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; internal set; }
    }

    public static class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        private bool hasPath;

        public float speed { get; set; } = 3.5f;

        public bool isStopped { get; set; }

        public bool isOnNavMesh
        {
            get { return isActiveAndEnabled; }
        }

        public Vector3 destination { get; set; }

        public float remainingDistance
        {
            get { return hasPath ? Vector3.Distance(transform.position, destination) : 0f; }
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        public void ResetPath()
        {
            hasPath = false;
        }

        private void Update()
        {
            if (hasPath && !isStopped)
            {
                transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
                if (transform.position == destination)
                {
                    hasPath = false;
                }
            }
        }
    }

    public class NavMeshObstacle : Behaviour
    {
    }
}
