/*
 * Passes a NavMeshAgent's motion to an Animator whenever root motion is processed. Speed is set to
 * the actual velocity magnitude, and Direction to the angle in degrees of the desired velocity
 * relative to the object's facing, damped over 0.15 seconds.
 */
using UnityEngine;

namespace NavMeshExtension
{
    public class AgentAnimator : MonoBehaviour
    {
        NavMeshAgent nAgent;
        public Animator animator; 

        // Use this for initialization
        void Start()
        {
            nAgent = GetComponent<NavMeshAgent>();
        }

        void OnAnimatorMove()
        {
            float speed = nAgent.velocity.magnitude;
            Vector3 localDesired = Quaternion.Inverse(transform.rotation) * nAgent.desiredVelocity;
            // Atan2(x, z) gives 0 when the desired motion is straight ahead, 90 when it is to the
            // right and -90 when it is to the left.
            float direction = Mathf.Atan2(localDesired.x, localDesired.z) * 180 / Mathf.PI;


            animator.SetFloat("Speed", speed);
            animator.SetFloat("Direction", direction, 0.15f, Time.deltaTime);

        }
        public bool Shoot;

    }
}
