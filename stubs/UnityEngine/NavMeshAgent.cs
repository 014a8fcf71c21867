// Stand-in for Unity's navigation: an agent walks straight to its destination at its speed.
namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool hasPath;
        public float speed;

        public Vector3 destination
        {
            get => target;
            set
            {
                target = value;
                hasPath = true;
            }
        }

        /// <summary>
        /// Always returns true, whereas Unity returns false when the destination could not be
        /// requested.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            Vector3 offset = target - transform.position;
            offset.y = 0f;
            float step = speed * Time.deltaTime;
            if (hasPath)
            {
                transform.position += offset.magnitude <= step ? offset : offset.normalized * step;
            }
        }
    }
}
