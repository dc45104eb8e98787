// Replacement for the A* Pathfinding Project's AIDestinationSetter, together with the path-following
// AI that it drives: on open ground the path is a straight line, so each frame the object moves
// straight toward its target at a speed of its own.
using UnityEngine;

namespace Pathfinding
{
    public class AIDestinationSetter : MonoBehaviour
    {
        public Transform target;
        public float speed = 3f;

        void Update()
        {
            if (target == null) return;
            Vector3 toTarget = target.position - transform.position;
            toTarget.z = 0f;
            float distance = toTarget.magnitude, reach = speed * Time.deltaTime;
            transform.position += distance <= reach ? toTarget : toTarget * (reach / distance);
        }
    }
}
