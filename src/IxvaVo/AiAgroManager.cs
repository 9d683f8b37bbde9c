/*
 * Keeps one AiAgroManager in the static ManagerScript; the first instance enabled while the field
 * is empty fills it.
 */
using UnityEngine;

namespace IxvaVo
{
    public class AiAgroManager : MonoBehaviour
    {
        public static AiAgroManager ManagerScript;

        void OnEnable()
        {
            if (ManagerScript == null)
            {
                ManagerScript = this;
            }
            else if (ManagerScript != this)
            {
                Destroy(this);
            }
        }

       
    }
}
