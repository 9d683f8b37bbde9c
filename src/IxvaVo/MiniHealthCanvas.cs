/*
 * Keeps a world-space health display turned toward the main camera every frame, and stores the
 * entity it belongs to.
 */
using MelvoLor.Utility;
using UnityEngine;

namespace IxvaVo
{
    public class MiniHealthCanvas : MonoBehaviour, HealthListener_Interface
    {
        [ReadOnly_Utility]public Entity thisEntity;
        /// <summary>
        /// Stores the entity that data is received for.
        /// </summary>
        public void ReceiveDataFor(Entity entityScript) { thisEntity = entityScript; }
        void Update()
        {
            // Turns the object each frame so its forward axis is the reverse of the camera's
            // forward and its up matches the camera's up. Skipped when there is no main camera or
            // it is inactive.
            if (Camera.main != null && Camera.main.isActiveAndEnabled){ transform.LookAt(transform.position + Camera.main.gameObject.transform.rotation * Vector3.back ,  Camera.main.gameObject.transform.rotation * Vector3.up); }
        }

   
    }
}
