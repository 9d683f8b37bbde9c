/*
 * Runs the player's third-person camera. Set_Default_Values links it to a GlobalUser, builds the
 * pivot, collision and locked-orbit helpers, detaches the camera from the player and starts in
 * free orbit. Each frame Update either runs the locked orbit or moves the pivot and then corrects
 * for collisions, and LateUpdate applies the pivot's rotation.
 */
using UnityEngine;
using MelvoLor.Utility;
namespace IxvaVo
{
    public class NetworkCamera : MonoBehaviour
    {
        public enum CamStateEnum { isInCutScene, isInFreeOrb, inInLockedOrb }
        bool isInitialized;
        public GlobalUser thisGlobalUser;
        public Transform newTarget;

        public User_CharacterController_Camera_View_Collider _User_CharacterController_Camera_View_Collider;
        /// <summary>
        /// The pivot and locked-orbit helpers are structs, and their methods run on these fields,
        /// so their state persists between frames.
        /// </summary>
        public User_CharacterController_Camera_Pivot _CharacterController_Camera_Pivot;
        public User_CharacterController_Locked_Orbit_Camera _User_CharacterController_Locked_Orbit_Camera;

        public CamStateEnum camera_Orbit_State;

        // If global user is device user instance , enable the transforms movement mechanics
        public void Set_Default_Values(GlobalUser globalPlayer)
        {
            thisGlobalUser = globalPlayer;
            // The helpers are built only offline, with no login client, or for this device's own
            // user; for other users they stay at their defaults and the camera stays still.
            if (LoginClient._Script == null || globalPlayer.isDeviceUser)
            {
                _User_CharacterController_Camera_View_Collider = GetComponentInChildren<User_CharacterController_Camera_View_Collider>();
                _User_CharacterController_Camera_View_Collider.Set_Default_Values(this);
                _CharacterController_Camera_Pivot = new User_CharacterController_Camera_Pivot();
                _CharacterController_Camera_Pivot.Set_Default_Values();
                _CharacterController_Camera_Pivot.pivot_Lerp_Position = new Camera_Pivot_Lerp_Position();
                _CharacterController_Camera_Pivot.thisNetworkCamera = this;
                _User_CharacterController_Locked_Orbit_Camera = new User_CharacterController_Locked_Orbit_Camera();
                _User_CharacterController_Locked_Orbit_Camera.Set_Default_Values(this);
                // Update and LateUpdate do nothing until this flag is set.
                isInitialized = true;
            }
            transform.parent = null; // Allows momentum to keep camera in correct position
            camera_Orbit_State = CamStateEnum.isInFreeOrb;
          
        }
      
        public void EnableCamera()
        {
            GetComponentInChildren<Camera>().enabled = true;
        }


        private void Update()
        {
            // Camera movement pauses until the user's entity exists and while a cut scene plays.
            if(!isInitialized || thisGlobalUser._Entity == null|| thisGlobalUser._Entity.IdentityData.User_Status.is_WATCHING_CUT_SCENE) { return; }
            if (camera_Orbit_State == CamStateEnum.inInLockedOrb)
            {
                _User_CharacterController_Locked_Orbit_Camera._Update();
                return;
            }

            // The pivot must move the root first, so the collision check casts from this frame's
            // position.
            _CharacterController_Camera_Pivot._Update_Transform();
            _User_CharacterController_Camera_View_Collider._UpdateCheckCollision();

        }

        private void LateUpdate()
        {
            if(!isInitialized || thisGlobalUser._Entity == null ||thisGlobalUser._Entity.IdentityData.User_Status.is_WATCHING_CUT_SCENE) { return; }
            // Applying the rotation after all Update calls orients the camera with this frame's
            // input; roll is always zero.
            if (camera_Orbit_State != CamStateEnum.inInLockedOrb)
                transform.eulerAngles = _CharacterController_Camera_Pivot.inputAdjustedAngle;
        }

    }
}
