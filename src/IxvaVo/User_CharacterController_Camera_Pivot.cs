/*
 * Holds the free-orbit pivot state. Each frame it eases the camera root toward a point above the
 * player or the lock target, accumulates mouse yaw and pitch, clamps the pitch and stores the
 * Euler angles that NetworkCamera applies in LateUpdate. Being a struct, it keeps its state only
 * when called through the NetworkCamera field.
 */
using UnityEngine;
using MelvoLor.Utility;
namespace IxvaVo
{
    [System.Serializable]
    public struct User_CharacterController_Camera_Pivot
    {
        [ReadOnly_Utility] public NetworkCamera thisNetworkCamera;
        [ReadOnly_Utility] public float xInput;
        [ReadOnly_Utility] public float yInput;
        public Vector2 clamp_Pitch_Min_Max_Angle;
        [ReadOnly_Utility] public Vector3 cameraLook_targetPosition;
        [ReadOnly_Utility] public Camera_Pivot_Lerp_Position pivot_Lerp_Position;
       
        public Vector3 inputAdjustedAngle;
        /// <summary>
        /// Sets the pitch range to -80 to 50 degrees; thisNetworkCamera must be assigned separately
        /// before _Update_Transform runs.
        /// </summary>
        public void Set_Default_Values()
        {
          
            pivot_Lerp_Position = new Camera_Pivot_Lerp_Position();
            clamp_Pitch_Min_Max_Angle = new Vector2(-80, 50);
        }

        public void _Update_Transform()
        {
            //Update the pivot's position to the target position in a lerp smoothing fashion
            if (thisNetworkCamera.newTarget== null)
            {
                // With no lock target, the camera looks at a point one unit above the player's
                // origin.
                cameraLook_targetPosition = thisNetworkCamera.thisGlobalUser.transform.position + Vector3.up * 1f;

            }
            else{
                cameraLook_targetPosition = thisNetworkCamera.newTarget.transform.position + Vector3.up * 1f;

            }
            thisNetworkCamera.transform.position = pivot_Lerp_Position._Update_Lerper(thisNetworkCamera.transform.position, cameraLook_targetPosition,0.01f);

            // Mouse input is taken once the camera has caught up with the target point.
            if (thisNetworkCamera.transform.position == cameraLook_targetPosition)
            {
                xInput += thisNetworkCamera.thisGlobalUser.device_User_KeyBoard_Mouse_Input.MouseInput.x * thisNetworkCamera.thisGlobalUser.device_User_KeyBoard_Mouse_Input.Mouse_Input_Sensitivity.x;
                yInput += thisNetworkCamera.thisGlobalUser.device_User_KeyBoard_Mouse_Input.MouseInput.y * thisNetworkCamera.thisGlobalUser.device_User_KeyBoard_Mouse_Input.Mouse_Input_Sensitivity.y;
            }


            //Clamp the yInput
            yInput = Mathf.Clamp(yInput, clamp_Pitch_Min_Max_Angle.x, clamp_Pitch_Min_Max_Angle.y);


            // Pitch is negated for Euler x, so yInput 50 gives x = -50 and tilts the view up,
            // while -80 tilts it down.
            inputAdjustedAngle = new Vector3(-yInput, xInput);
        }


    }
}
