/*
 * Holds two camera helpers: a component that switches off its own Camera when a login client
 * exists, and the locked-orbit mode that eases the camera to an offset behind the player's
 * cameraLookTarget child and turns it toward that target.
 */
using UnityEngine;
using MelvoLor.Utility;
namespace IxvaVo
{
    public class User_CharacterController_Camera_Handler : MonoBehaviour
    {
        public GlobalUser thisGlobalUser;

        void Start()
        {

            if (LoginClient._Script != null)
            {
                if (GetComponent<Camera>() != null)
                    GetComponent<Camera>().enabled = false;



            }
        }
    }

    /// <summary>
    /// Called each frame by NetworkCamera in the locked-orbit state, in place of the pivot and
    /// collision steps.
    /// </summary>
    public struct User_CharacterController_Locked_Orbit_Camera
    {
        [SerializeField] Transform cameraLookTarget;
        [ReadOnly_Utility] public NetworkCamera thisNetworkCamera;
        [Range(0, 0.5f)]
        [SerializeField]  float cameraDamping;

        [SerializeField] Vector3 cameraOffset;

        public void Set_Default_Values(NetworkCamera networkCamera)
        {
            thisNetworkCamera = networkCamera;
            // Transform.Find only looks down the given path, so the player needs a direct child
            // named cameraLookTarget.
            cameraLookTarget = networkCamera.thisGlobalUser.transform.Find("cameraLookTarget");
            Default_Camera_Setting();
        }

        public void _Update()
        {
            // The offset is applied along the player's own axes; with the defaults (0, 0.1, -0.4)
            // the camera point sits 0.4 behind and 0.1 above the target.
            Vector3 lookTarget = cameraLookTarget.position + (thisNetworkCamera.thisGlobalUser.transform.forward * cameraOffset.z) + (thisNetworkCamera.thisGlobalUser.transform.up * cameraOffset.y) + (thisNetworkCamera.thisGlobalUser.transform.right * cameraOffset.x);
            Quaternion lookRotation = Quaternion.LookRotation(cameraLookTarget.position - lookTarget, Vector3.up);

            // At damping 0.5 and 60 fps each frame moves about 0.008 of the gap, which gives a
            // slow, trailing follow.
            thisNetworkCamera.transform.position = Vector3.Lerp(thisNetworkCamera.transform.position, lookTarget, cameraDamping * Time.deltaTime);
            thisNetworkCamera.transform.rotation = Quaternion.Lerp(thisNetworkCamera.transform.rotation, lookRotation, cameraDamping * Time.deltaTime);
        }

        public void Default_Camera_Setting()
        {
            // Zero counts as unset, so a zero damping, y or z offset cannot be kept; x is left as
            // it is.
            if (cameraDamping == 0) { cameraDamping = 0.50f; }
            if (cameraOffset.y == 0) { cameraOffset.y = 0.1f; }
            if (cameraOffset.z == 0) { cameraOffset.z = -0.4f; }
        }
    }

}
