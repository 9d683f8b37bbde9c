/*
 * Moves the camera in along its dolly direction when a floor or wall lies behind the pivot, and
 * eases it back out otherwise. Set_Default_Values records the starting local offset, and
 * NetworkCamera then calls _UpdateCheckCollision each frame after the pivot has moved.
 */
using UnityEngine;
using MelvoLor.Utility;
namespace IxvaVo
{
    [DisallowMultipleComponent]
    public class User_CharacterController_Camera_View_Collider : MonoBehaviour
    {
        [ReadOnly_Utility] public NetworkCamera thisNetworkCamera;
        // back
        [ReadOnly_Utility] public float minDistance = 1.0f;
        [ReadOnly_Utility] public float maxDistance = 4.0f;

        [ReadOnly_Utility] public float smooth = 10.0f;
        /// <summary>
        /// Unit vector of the starting local offset; the camera only slides along this line.
        /// </summary>
        [ReadOnly_Utility] private Vector3 dollyDir;
        [ReadOnly_Utility] public Vector3 dollyDirAdjusted;
        [ReadOnly_Utility] public float distance;

        [ReadOnly_Utility] public float dis_ray = 0.5f;
        public Vector3 desiredCameraPos;

        /// <summary>
        /// Must run before _UpdateCheckCollision, because it sets the dolly direction and starting
        /// distance from the current local position.
        /// </summary>
        public void Set_Default_Values(NetworkCamera networkCamera)
        {
            thisNetworkCamera = networkCamera;
            dollyDir = transform.localPosition.normalized;
            distance = transform.localPosition.magnitude;
        }

        public void _UpdateCheckCollision()
        {


            // World point the camera would occupy at maxDistance along the dolly direction, stored
            // for readers of this field.
            desiredCameraPos = thisNetworkCamera.transform.TransformPoint(dollyDir * maxDistance);

            RaycastHit hit;
            // Casts a 0.1-radius sphere from the parent pivot backwards, up to 2.5 units, to find
            // geometry between the pivot and the camera.
            if (Physics.SphereCast(transform.parent.position, 0.1f, -transform.parent.transform.forward * 1f, out hit, 2.5f))
            {
                if (hit.transform.tag == "floor" || hit.transform.tag == "wall")
                {

                    // Leaves the camera where it is when the hit is 1 to 1.5 units beyond the
                    // current distance. At distance 1.2, a hit at 2.5 gives a difference of 1.3,
                    // so nothing moves.
                    if (hit.distance - distance > 1f && hit.distance - distance < 1.5f) { return; }

                    Debug.DrawLine(hit.point, transform.parent.position, Color.magenta);
                    // The hit distance is halved by default and clamped to 1 to 4. A hit at 2.5
                    // gives 1.25, and a hit at 1.0 gives 0.5, which is raised to 1.
                    distance = Mathf.Clamp(hit.distance * dis_ray, minDistance, maxDistance);
                    // The blend factor is deltaTime times smooth, about 0.167 at 60 fps, so each
                    // frame covers roughly a sixth of the remaining gap.
                    transform.localPosition = Vector3.Lerp(transform.localPosition, dollyDir * distance, Time.deltaTime * smooth);
                }
                else
                {

                    Debug.DrawLine(transform.position, transform.parent.position, Color.green);
                    transform.localPosition = Vector3.Lerp(transform.localPosition, dollyDir * distance, Time.deltaTime * smooth);
                    // The lerp above still used the old distance; the move back out to maxDistance
                    // starts on the next frame.
                    distance = maxDistance;

                }

            }
            else
            {


                Debug.DrawLine(transform.position, transform.parent.position, Color.green);
                // With nothing behind the pivot, the camera eases back toward full distance.
                distance = maxDistance;
                transform.localPosition = Vector3.Lerp(transform.localPosition, dollyDir * distance, Time.deltaTime * smooth);

            }



        }





        private void OnDrawGizmosSelected()
        {

            Gizmos.color = Color.black;
            Gizmos.DrawWireSphere(transform.parent.position + transform.parent.transform.up * 0.1f, 0.2f);

        }

    }
}
