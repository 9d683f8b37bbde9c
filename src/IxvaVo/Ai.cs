/*
 * Ai ties a character's Entity to its path finder, and adding it also adds AiPathFinder and
 * AiPatrolAgent. On start it disables the navigation agent when the path finder has already cached
 * one.
 */
using UnityEngine;

namespace IxvaVo
{
    [RequireComponent(typeof(AiPathFinder))]
    [RequireComponent(typeof(AiPatrolAgent))]
    public class Ai : MonoBehaviour
    {
        public Entity _Entity;
        public AiPathFinder pathFinder;



        // Start is called before the first frame update
        void Start()
        {
            pathFinder = GetComponent<AiPathFinder>();
            if (pathFinder.navAgent != null)
            {
                pathFinder.navAgent.enabled = false;
            }
        }

    }
}
