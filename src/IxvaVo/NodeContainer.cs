/*
 * NodeContainer exposes the scene's patrol nodes through the static _Script, which the first
 * instance enabled while the field is empty fills.
 */
using UnityEngine;

namespace IxvaVo
{
    public class NodeContainer : MonoBehaviour
    {

        public static NodeContainer _Script;
        public GameObject[] Nodes;

        void OnEnable()
        {
            if(_Script == null)
            {
                _Script = this;
            }
            else if (_Script != this)
            {
                Destroy(this);
            }
        }

      
    }
}
