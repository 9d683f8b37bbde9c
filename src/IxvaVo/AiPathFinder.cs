/*
 * AiPathFinder caches its NavMeshAgent and sibling Ai in Start. Patrol and Chase behave the same:
 * each sends the agent toward the target's position at call time, so a moving target must be
 * passed again to be followed.
 */
using UnityEngine;
using UnityEngine.AI;

namespace IxvaVo
{
    [RequireComponent(typeof(NavMeshAgent))]
    public class AiPathFinder : MonoBehaviour
    {

        public NavMeshAgent navAgent;


        public Ai thisAi;
        // Start is called before the first frame update
        void Start()
        {
            navAgent = GetComponent<NavMeshAgent>();
            thisAi = GetComponent<Ai>();
        }


        public void Patrol(Transform target)
        {
            this.navAgent.SetDestination(target.position);
        }

        public void Chase(Transform target)
        {
            this.navAgent.SetDestination(target.position);

        }
    }
}
