/*
 * An empty MonoBehaviour: Start and Update have no body, so attaching it changes nothing at
 * runtime.
 */
using UnityEngine;

public class DeviceUser_Animation_Emitter : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
