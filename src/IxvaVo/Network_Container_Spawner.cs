/*
 * Builds a container hierarchy under this object in Awake: a NetworkContainers parent holding a
 * global user container and a device user container. The first enabled instance is exposed through
 * a static field.
 */
using MelvoLor;
using UnityEngine;
namespace IxvaVo
{
    public class Network_Container_Spawner : MonoBehaviour
    {
        public static Network_Container_Spawner _Script;
        
        public GameObject NetworkContainers;
        public GameObject GlobalUserContainer;
        public GameObject NetworkCameraContainer;
        public GameObject DeviceUserContainer;
        
        /// <summary>
        /// Awake runs before OnEnable, so a second instance still builds its own containers before
        /// it is disabled here.
        /// </summary>
        void OnEnable()
        {
            if (_Script == null)
            {
                _Script = this;
            }
            else
            {
                enabled = false;
            }
        }
void Awake()
{
    NetworkContainers = new GameObject();
    NetworkContainers.transform.SetParent(this.transform);
    NetworkContainers.name = "NetworkContainers";
    
    
    GlobalUserContainer = new GameObject();
    GlobalUserContainer.transform.SetParent(NetworkContainers.transform);
    GlobalUserContainer.name = "Network_Global_Users_Container";

    
    DeviceUserContainer = new GameObject();
    DeviceUserContainer.transform.SetParent(NetworkContainers.transform);
    DeviceUserContainer.name = "DeviceUserContainer";

    
}

}
}
