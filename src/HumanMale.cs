/*
 * Hook for an animation event: its public method only logs a fixed message, and Start and Update
 * do nothing.
 */
using UnityEngine;


public class HumanMale : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void Right_Walk_Circle_End()
    {
        Debug.Log("Right_Walk_Circle_End");        
    }
}
