// Stand-in for the asset-store waypoint mover, which is not here: each frame, unless paused, it
// moves its object toward the next point of its path at its speed, and loops.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Vector3[] path;
        public float speed = 5f;
        int next;
        bool paused;
        float resumeAt;

        void Update()
        {
            if (paused && (resumeAt == 0f || Time.time < resumeAt))
            {
                return;
            }
            paused = false;
            Vector3 way = path[next] - transform.position;
            float step = speed * Time.deltaTime;
            if (way.magnitude <= step)
            {
                transform.position = path[next];
                next = (next + 1) % path.Length;
            }
            else
            {
                transform.position += way * (step / way.magnitude);
            }
        }

        /// <summary>
        /// Stops for that many seconds, or until Resume when 0.
        /// </summary>
        public void Pause(float seconds)
        {
            paused = true;
            resumeAt = seconds > 0f ? Time.time + seconds : 0f;
        }

        public void Resume()
        {
            paused = false;
        }
    }
}
