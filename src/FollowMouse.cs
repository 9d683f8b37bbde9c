using UnityEngine.EventSystems;

using UnityEngine;


public class FollowMouse : MonoBehaviour

{
    // Update is called once per frame

    void Update()

    {
        this.transform.position = Input.mousePosition;
    }
}
