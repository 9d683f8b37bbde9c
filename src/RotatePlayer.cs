/*
 * Changes and reads the object's X-axis angle, reporting it in the signed range -180 to 180
 * instead of 0 to 360.
 */
using UnityEngine;


public class RotatePlayer : MonoBehaviour
{
    public void SetRotation(float amount)
    {
        // The change is relative: amount is subtracted from the current angle.
        this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x - amount, this.transform.eulerAngles.y, this.transform.eulerAngles.z);
    }
	public float GetAngle()
    {
        return CheckAngle(this.transform.eulerAngles.x);

    }

    public float CheckAngle(float value)
    {
        // Example: 350 gives 170, which is positive, so -10 is returned; 30 gives -150 and comes
        // back as 30.
        float angle = value - 180;
        if(angle > 0)
        {
            return angle - 180;
        }

        return angle + 180;
    }
}
