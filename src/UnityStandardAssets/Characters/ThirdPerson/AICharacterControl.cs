using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    [RequireComponent(typeof (ThirdPersonCharacter))]
    [RequireComponent(typeof(UnityEngine.NavMeshAgent))]
    public class AICharacterControl : MonoBehaviour
    {
        public UnityEngine.NavMeshAgent agent { get; private set; }             // the navmesh agent required for the path finding
        public ThirdPersonCharacter character { get; private set; } // the character we are controlling
        public Transform target;                                    // target to aim for


        private void Start()
        {
            // get the components on the object we need ( should not be null due to require component so no need to check )
            agent = GetComponentInChildren<UnityEngine.NavMeshAgent>();
            character = GetComponent<ThirdPersonCharacter>();

	        // The navmesh agent moves the position but the character turns itself, so only the
	        // desired velocity is passed to Move.
	        agent.updateRotation = false;
	        agent.updatePosition = true;
        }


        private void Update()
        {
            // With no target, or within the stopping distance, the character is driven with a zero
            // vector so it settles into idle instead of keeping its last motion.
            if (target != null)
            {
                agent.SetDestination(target.position);
                character.Move(agent.remainingDistance > agent.stoppingDistance ? agent.desiredVelocity : Vector3.zero, false, false);
            }
            else
                character.Move(Vector3.zero, false, false);
        }


        public void SetTarget(Transform target)
        {
            this.target = target;
        }
    }
}
