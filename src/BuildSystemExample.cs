/*
 * Moves a pending object each frame to where the camera ray under the mouse hits the layer mask.
 * With the grid enabled, the hit point is rounded to half-unit steps first.
 */
using UnityEngine;

public class BuildSystemExample : MonoBehaviour
{
    public GameObject pendingObject;
    private RaycastHit hit;
    [SerializeField] LayerMask layerMask;
    public Camera cam;
    float gridSize = 0.5f;
    [SerializeField] bool isGridEnabled;
    private void Update()
    {
        
    }

    private void LateUpdate()
    {
        if (pendingObject != null && cam != null)
        {
            // The ray only reaches 10 units and only tests the layers in layerMask, so the object
            // stays put when nothing qualifying is under the cursor.
            if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, 10, layerMask))
            {
                if (isGridEnabled)
                {
                    // The extra 0.5 on y lifts the object half a unit above the snapped surface
                    // height.
                    pendingObject.transform.position = new Vector3(RoundToNearestGrid(hit.point.x), RoundToNearestGrid(hit.point.y) + 0.5f, RoundToNearestGrid(hit.point.z));
                }
                else
                {
                    pendingObject.transform.position = hit.point;
                }
            }
        }
    }

    /// <summary>
    /// Removes the remainder and rounds up a full step when it is past half a grid step. With a
    /// grid of 0.5, 1.3 gives remainder 0.3, then 1.0, and since 0.3 &gt; 0.25 the result is 1.5.
    /// C# keeps the sign of the dividend, so -1.3 gives -1.5.
    /// </summary>
    private float RoundToNearestGrid(float pos)
    {
        var xDiff = pos % gridSize;
        pos -= xDiff;

        if (Mathf.Abs(xDiff) > (gridSize / 2))
        {
            pos += Mathf.Sign(xDiff) * gridSize;
        }
        return pos;
    }
}
