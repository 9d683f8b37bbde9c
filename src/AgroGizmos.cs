/*
 * Draws editor gizmos for an AI's view area: two red lines at half of FOVrange either side of the
 * object's yaw, each the radius of the first SphereCollider found on it or its children, plus a
 * small cyan sphere.
 */
using UnityEngine;

public class AgroGizmos : MonoBehaviour
{
    [Header("AI VIEW AREA")] [SerializeField]
    private float FOVrange;

    [Range(0, 360)] private SphereCollider AiFov;


    // Start is called before the first frame update
    void Start()
    {
        AiFov = GetComponent<SphereCollider>();
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, transform.position + GetViewAngle(FOVrange / 2) * GetComponentInChildren<SphereCollider>().radius);
        Gizmos.DrawLine(transform.position, transform.position + GetViewAngle(-FOVrange / 2) * GetComponentInChildren<SphereCollider>().radius);
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(transform.position, 0.5f);
    }

    /// <summary>
    /// Turns degrees into a flat unit direction with x = sin and z = cos, so 0 is world forward. At
    /// yaw 0 with FOVrange 90, this gives about (0.71, 0, 0.71).
    /// </summary>
    private Vector3 GetViewAngle(float angle)
    {
        float rotateAngle = (angle + transform.eulerAngles.y) * Mathf.Deg2Rad;
        return new Vector3(Mathf.Sin(rotateAngle), 0f, Mathf.Cos(rotateAngle));
    }
}
