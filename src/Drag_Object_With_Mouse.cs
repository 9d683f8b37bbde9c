/*
 * Lets the player drag this object with the mouse at a fixed camera depth and turn it around the
 * world up axis with the scroll wheel.
 */
using UnityEngine;

public class Drag_Object_With_Mouse : MonoBehaviour
{
    Vector3 mouseOffset;
    float mouseCoordinate;
    private void OnMouseDown()
    {
        // Records the object's screen-space depth so later mouse positions map back onto the plane
        // at that distance from the camera.
        mouseCoordinate = Camera.main.WorldToScreenPoint(this.gameObject.transform.position).z;
        // The offset keeps the grabbed point under the cursor instead of jumping the object's
        // pivot to it.
        mouseOffset = this.gameObject.transform.position - GetMouseWorldPosition();
    }
    private Vector3 GetMouseWorldPosition()
    {        
        Vector3 mousePoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, mouseCoordinate);
        return Camera.main.ScreenToWorldPoint(mousePoint);
    }
    private void Update()
    {
        transform.Rotate(Vector3.up, Input.mouseScrollDelta.y);
    }
    public void OnMouseDrag()
    {
        transform.position = GetMouseWorldPosition() + mouseOffset;
    }
}
