/*
 * Samples keyboard and mouse each frame and packs them into the input packet cache for the
 * network. It then runs follow-up work in a fixed order: class abilities, one predicted gameplay
 * step when the network frame flag is set, menu keys, and a frame-rate check. Movement code reads
 * LeftShift_Press, the raw input vector and the packet's KB_HV values from the GlobalUser's
 * instance.
 */
using UnityEngine;
using System;
using MelvoLor.Utility;
using TMPro;
using UnityEngine.UI;

namespace IxvaVo
{ 
[Serializable]
	public struct Device_User_KeyBoard_Mouse_Input
	{
		[ReadOnly_Utility]
		public DratelinNet_UDP_GlobalUserInput_Sequence_Packet gamePlayInput;

		
		[ReadOnly_Utility]
		public DratelinNet_UDP_GlobalUserInput_Sequence_Packet inputCache;
		[ReadOnly_Utility]
		GlobalUser thisGlobalUser;
		[ReadOnly_Utility]
		public Vector2 MouseInput;
		[ReadOnly_Utility]
		public Vector2 Mouse_Input_Sensitivity;


		[ReadOnly_Utility]
		public Vector2 Raw_Keyboard_HorizontalVertical_Input;
		public float KeyBoard_horizontal_input_mag;
		public float KeyBoard_vertical_input_mag;

		[ReadOnly_Utility]
		public bool LeftShift_Press;

		public InputController _InputController;
		public bool isInMainMenu;

		float mouse_horizontal_input_mag;
		float mouse_vertical_input_mag;

		public bool can_runDratelinNetFrame;
		public bool inWritingText;

		/// <summary>
		/// Must run before any update, since thisGlobalUser is later dereferenced without checks.
		/// </summary>
		public void Set_Default_Values(GlobalUser globalUser)
        {
			this.inputCache = new DratelinNet_UDP_GlobalUserInput_Sequence_Packet();
			this.Mouse_Input_Sensitivity = new Vector2(1.0f, 1.0f);
			this.thisGlobalUser = globalUser;
			this.thisGlobalUser.device_User_KeyBoard_Mouse_Input = this;
			this._InputController = new InputController();
		}

		public void Update_Device_User_Input()
		{
			// Input is read first so the ability and prediction steps see this frame's values.
			Get_System_KeyBoard_Input();

			if (this.thisGlobalUser._Entity.IdentityData.Character.Identity.CLASS == GameClassName.Barbarian)
			{
				this.thisGlobalUser._Entity.thisGlobalUser._Barbarian_Class .Get_Current_Abilities_From_KeyBoard_InPut();
			}

			// The flag is cleared after one run, so each time it is set the prediction runs once.
			// While text is being typed the flag stays set, and the step runs after typing ends.
			if (can_runDratelinNetFrame && !inWritingText)
			{
				GameWorld._Script.Run_Game_Play_Predicted_Scenerio_Using_Recent_Keyboard_Input();
				this.can_runDratelinNetFrame = false;
			}

			if (!this.inWritingText)
			{
				Run_Main_Menu_Updates();
			}

			Get_System_Input_FPS();
		}

		public void Get_System_KeyBoard_Input()
		{
			this.KeyBoard_horizontal_input_mag = Input.GetAxis("Horizontal");
			this.KeyBoard_vertical_input_mag = Input.GetAxis("Vertical");
			this.mouse_horizontal_input_mag = Input.GetAxisRaw("Mouse X");
			this.mouse_vertical_input_mag = Input.GetAxisRaw("Mouse Y");

			// Mouse deltas are rounded to two decimals: 0.1234 becomes 0.12 and -0.456 becomes
			// -0.46. The InputController gets the unrounded values.
			this.MouseInput = new Vector2(Mathf.Round(this.mouse_horizontal_input_mag * 100) / 100, Mathf.Round(this.mouse_vertical_input_mag * 100) / 100);
			this._InputController.MouseInput = new Vector2(this.mouse_horizontal_input_mag, this.mouse_vertical_input_mag);

			this.LeftShift_Press = Input.GetKey(KeyCode.LeftShift);
			// Heavy movement reads the raw input vector.
			this.Raw_Keyboard_HorizontalVertical_Input = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));

			inputCache.ZNo = thisGlobalUser._Entity.IdentityData.Character.GameWorld_Location.BODY_LOCATION.Zone_Number;
			inputCache.SNo = thisGlobalUser._Entity.IdentityData.Character.GameWorld_Location.BODY_LOCATION.Zone_Section_Number;
			// Index 0 holds horizontal and index 1 vertical, the order heavy movement reads them
			// in.
			inputCache.KB_HV[0] = this.KeyBoard_horizontal_input_mag;
			inputCache.KB_HV[1] = this.KeyBoard_vertical_input_mag;
			inputCache.Mouse[0] =  Mathf.Round(this.mouse_horizontal_input_mag * 100) / 100;
			inputCache.Mouse[1] =  Mathf.Round(this.mouse_vertical_input_mag * 100) / 100;


		}

		void Run_Main_Menu_Updates()
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				UiManager._Script.OnEscape();
			}

			// Pressing a movement key while the main menu home page is open triggers the same
			// escape handling as the Escape key.
			if (
				Input.GetKey(KeyCode.W) ||
				Input.GetKey(KeyCode.S) ||
				Input.GetKey(KeyCode.D) ||
				Input.GetKey(KeyCode.A))
			{
				if (UiManager._Script.ActiveUiElements.Contains(UiManager.MenuNames.Main_Menu_Home_Page))
				{
					UiManager._Script.OnEscape();
				}
			}

			UiManager._Script.Handle_Ui_User_KeyBoard_Input();
		}
		public void Get_System_Input_FPS()
		{
			// Frame count divided by time since start is the average frame rate so far: 3000
			// frames after 60 seconds gives 50.
			thisGlobalUser._Network_Manager.Required_Stabilized_Game_Unity_Update_FPS_Minimum_Value = Time.frameCount / Time.time;

			thisGlobalUser._Network_Manager.UserDevice_Default_Screen_FPS = Screen.currentResolution.refreshRate;

			// The warning tests the screen refresh rate, not the measured average, and a message
			// is queued on every call while that rate is below 20.
			if(thisGlobalUser._Network_Manager.UserDevice_Default_Screen_FPS < 20)
            {
				GameWorld._Script.chat_Box_Menu.incomingLogs.Enqueue("Below the Required FPS For all Applications");
            }
		}

	}
	public class GamePlayKeysBinder : MonoBehaviour
	{
	}
}
