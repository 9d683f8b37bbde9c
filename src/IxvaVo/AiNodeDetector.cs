/*
 * Each frame, when the entity's data has Patrol set, it sets isPatroling on the child Animator and
 * checks every node in NodeContainer. A node within half a unit logs its name and clears the flag.
 * Because the flag is set again at the start of every frame, it stays false only while some node
 * is near. AiEntity and NodeContainer._Script must both exist.
 */
using UnityEngine;

namespace IxvaVo
{
    public class AiNodeDetector : MonoBehaviour
    {
       public AiEntity Ai_Entity;
       public Animator anim;

        // Start is called before the first frame update
        void Start()
        {
            Ai_Entity = GetComponent<AiEntity>();
            anim = GetComponentInChildren<Animator>();
        }

        // Update is called once per frame
        void Update()
        {
            if (Ai_Entity.DataBase.Patrol)
            {
                anim.SetBool("isPatroling",true);
                foreach (GameObject node in NodeContainer._Script.Nodes)
                {
                    TrackPatrol_Node(node.transform);
                }
            }
        }

        void TrackPatrol_Node(Transform Target)
        {
            if (Vector3.Distance(Target.position, transform.position) < 0.5)
            {
                print("Collided" + Target.name);
                anim.SetBool("isPatroling", false);

            }
        }
    }
}
