/*
 * While Left Control is held, mouse Y pitches this transform, and the resulting angle is mapped
 * and sent to the animator's AimAngle parameter; otherwise AimAngle is zero. Set_Default_Values
 * must supply the user before _Update is called.
 */
using UnityEngine;

namespace IxvaVo
{
    public class Aim : MonoBehaviour
    {

        public GlobalUser thisGlobalUser;
        [Range(0f, 5f)]
        float cpAngle;
    

        public void Set_Default_Values(GlobalUser globalUser)
        {
            thisGlobalUser = globalUser;
        }

        public void SetRotation(float amount)
        {
            // Subtracts from the current pitch, so positive amounts tilt the transform upward.
            transform.eulerAngles = new Vector3(transform.eulerAngles.x - amount, transform.eulerAngles.y, transform.eulerAngles.z);

        }

        public float GetAngle()
        {
            return CheckAngle(transform.eulerAngles.x);

        }

        /// <summary>
        /// Shifts the 0 to 360 Euler pitch by 100, then moves it 30 toward zero: 350 gives 220, 10
        /// gives -60, and 130 gives 0.
        /// </summary>
        public float CheckAngle(float value)
        {
            float cameraPitchFloat = value - 100;

            if(cameraPitchFloat >0 )
            return cameraPitchFloat - 30f;

           return cameraPitchFloat + 30;
        }

        public void _Update()
        {

            // Updates the aim direction of the player

            if (Input.GetKey(KeyCode.LeftControl))
            {
                // pitch
                SetRotation(thisGlobalUser.device_User_KeyBoard_Mouse_Input._InputController.MouseInput.y *
                    thisGlobalUser._Entity.IdentityData.Preferences._Mouse_Input_Preferences.MOUSE_X_Y_SENSITIVITY.y);
                // The mapped angle is negated before it reaches the animator.
                thisGlobalUser.animator.SetFloat("AimAngle", GetAngle() * -1f);

            }
            else
            {
                thisGlobalUser.animator.SetFloat("AimAngle", 0); 
            }


        }




    }
}
