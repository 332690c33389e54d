// Stand-in for A* Pathfinding's AIPath, written from this project's calls: no path search, it goes straight to
// its destination at maxSpeed with its up turned the way it goes.
using UnityEngine;

namespace Pathfinding
{
    public class AIPath : MonoBehaviour
    {
        public float maxSpeed = 1;
        public Vector3 destination = Vector2.positiveInfinity;

        public void SearchPath()
        {
        }

        void Update()
        {
            Vector2 toGo = (Vector2)destination - (Vector2)transform.position;
            if (float.IsInfinity(destination.x) || toGo.magnitude < 1e-3f)
            {
                return;
            }
            transform.position += (Vector3)(toGo.normalized * Mathf.Min(maxSpeed * Time.deltaTime, toGo.magnitude));
            transform.up = toGo;
        }
    }
}
