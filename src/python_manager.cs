/*
 * An empty MonoBehaviour whose Start and Update do nothing when attached.
 */
using UnityEngine;

public class python_manager : MonoBehaviour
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
