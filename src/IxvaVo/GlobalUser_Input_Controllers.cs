/*
 * Drives the local player's character in two modes from keyboard and camera input. In free
 * movement, Generate_Gameplay_System_Default_FreeMovement_Values eases toward a target speed,
 * turns the character toward the camera-relative input heading, then moves it through the
 * CharacterController with built-up gravity. _Animate later passes that eased speed to the
 * animator. In heavy movement, Move slides the transform along its own axes using direction flags
 * that Animate sets at the end of each Move, so each frame moves by the flags from the previous
 * call. Both structs keep their state in fields and reach the character, animator and camera
 * through the GlobalUser they were given.
 */
using UnityEngine;
using MelvoLor.Utility;
using TMPro;
using UnityEngine.UI;

namespace IxvaVo
{
    /// <summary>
    /// Set_Default_Values must run first: it stores the GlobalUser that every other method
    /// dereferences, and it sets the timing and speed constants, which are zero until then.
    /// </summary>
    public struct Device_User_CharacterController_Free_Movement
	{

		public GlobalUser thisGlobalUser;
		public Transform cameraTransform;

		[Space(10, order = 3)]
		[Header("Input Normalized - Direction")]
		[Tooltip("Smooths Input In Various Direction")]
		[ReadOnly_Utility]
		[SerializeField]
		Vector2 inputDirection;

		[Space(10, order = 3)]
		float Movement_Speed;

		[ReadOnly_Utility]
		[SerializeField]
		float walkSpeed;

		[ReadOnly_Utility]
		[SerializeField]
		float runSpeed;

		[ReadOnly_Utility]
		[SerializeField]
		float speedVelocity_Ref;

		[ReadOnly_Utility]
		[SerializeField]
		float accelerationTime;

		[ReadOnly_Utility]		
		[SerializeField]
		float turnSmoothTime;

		[ReadOnly_Utility]
		[SerializeField]
		float turnSmoothVelocity_Ref;

		[ReadOnly_Utility]		
		[SerializeField]
		float speedSmoothTime;

		[ReadOnly_Utility]
		[SerializeField]
		float speedSmoothVelocity;

		[ReadOnly_Utility]
		[SerializeField]
		float current_Speed;

		[ReadOnly_Utility]		
		[SerializeField]
		float gravity;

		[ReadOnly_Utility]
		public float Y_Axis_Gravity;

		[ReadOnly_Utility]
		public Vector3 velocity;

		[ReadOnly_Utility]
		public Vector3 rotation;
		
		[ReadOnly_Utility]
		[SerializeField]
		public Vector3 currentImpact;

		[ReadOnly_Utility]
		[SerializeField]
		float damping;

		[ReadOnly_Utility]
		[SerializeField]
		float mass;

        public void Set_Default_Values(GlobalUser globalUser)
        {
			this.thisGlobalUser = globalUser;

			this.accelerationTime = 0.1f;
			this.turnSmoothTime = 0.2f;
			this.speedSmoothTime = 0.1f;
			this.walkSpeed = 0.5f;
			this.runSpeed = 1.0f;

			// Physics.gravity.y is negative for downward gravity, so adding it each airborne frame
			// makes Y_Axis_Gravity more negative.
			this.gravity = Physics.gravity.y;


			this.velocity  = new Vector3(0,0,0);
			this.rotation = new Vector3(0, 0, 0);

			// Because the struct is a value type, this stores a copy of its state as it stands
			// now.
			this.thisGlobalUser.device_User_CharacterController_Free_Movement = this;			
        }
		public void Generate_Gameplay_System_Default_FreeMovement_Values(Vector2 normalized_Keyboard_HorizontalVertical_Input)
		{
			if (thisGlobalUser == null || thisGlobalUser._Entity == null)
			{
				Debug.Log("null ref for system default free movement physic update");
				return;
			}

			this.inputDirection = normalized_Keyboard_HorizontalVertical_Input;			

			this.Movement_Speed = (thisGlobalUser.device_User_KeyBoard_Mouse_Input.LeftShift_Press ? this.runSpeed : this.walkSpeed) * inputDirection.magnitude;		

			// SmoothDamp eases current_Speed toward the target over about accelerationTime (0.1
			// s), carrying its rate between calls in speedVelocity_Ref.
			this.current_Speed = Mathf.SmoothDamp(current_Speed, Movement_Speed,ref speedVelocity_Ref,accelerationTime);

			// Rotate runs before Move, so Move's forward vector already includes this frame's
			// turn.
			Rotate();
			Move();
		}



		void Move()
		{
			ApplyGravity();

			// Horizontal motion always follows the character's facing, not the raw input
			// direction. The sum is scaled by a fixed 0.02 per call rather than by frame time, so
			// current_Speed 1 with no fall moves 0.02 units forward per call.
			velocity = ((thisGlobalUser.transform.forward * current_Speed) + (Vector3.up * (Y_Axis_Gravity))) * 0.02f;

			this.thisGlobalUser.characterController.Move(velocity);
		}
		void Rotate()
		{
			// With no input, the last stored rotation is reapplied, so the character keeps its
			// heading.
			if (inputDirection != Vector2.zero)
			{
				// Atan2(x, y) measures the input angle clockwise from straight ahead: (1, 0) gives
				// 90 degrees and (0, -1) gives 180. Adding the camera's yaw makes the heading
				// camera-relative.
				float targetRotation = Mathf.Atan2(this.inputDirection.x, this.inputDirection.y) * Mathf.Rad2Deg + this.thisGlobalUser._NetworkCamera.gameObject.transform.eulerAngles.y;

				rotation =
				Vector3.up *
				Mathf.SmoothDampAngle(this.thisGlobalUser.transform.eulerAngles.y,
				targetRotation,
				ref turnSmoothVelocity_Ref,
				this.turnSmoothTime);
			}

			this.thisGlobalUser.transform.eulerAngles = rotation;
		}

		void ApplyGravity()
		{
			// On the ground the fall value resets, so each fall starts from zero. In the air it
			// grows by gravity times frame time, about -9.81 × 0.016 ≈ -0.157 per frame, until it
			// passes -100 and returns to zero.
			if (thisGlobalUser.characterController.isGrounded)
			{
				this.Y_Axis_Gravity = 0;
			}

			else
				if (this.Y_Axis_Gravity > -100)
			{
				this.Y_Axis_Gravity += Time.deltaTime * gravity;
			}
			else
			{
				Y_Axis_Gravity = 0;
			}

		}

		//Animation
		public void _Animate()
		{
			// Walking fills half the blend range and running fills all of it: walking at 0.5 gives
			// 0.5 / 0.5 × 0.5 = 0.5, and running at 1.0 gives 1.0 / 1.0 = 1.
			float speedPercent = thisGlobalUser.device_User_KeyBoard_Mouse_Input.LeftShift_Press ? current_Speed / runSpeed : (current_Speed / walkSpeed * .5f);
			// This SetFloat overload eases the parameter over speedSmoothTime, with 0.02 passed as
			// the frame time.
			this.thisGlobalUser.animator.SetFloat(this.thisGlobalUser.hashIDs.freeLocomotion_State_MovementSpeed_Float, speedPercent, speedSmoothTime, 0.02f);

		}
	}

	public struct Device_User_CharacterController_Heavy_Movement
	{
		[ReadOnly_Utility]
		public GlobalUser thisGlobalUser;

		[SerializeField]
		public Transform cameraT;

		public float turnSmoothTime;//ref
		float turnSmoothVelocity;

		public float speedSmoothTime;//ref

		private float  Movement_Speed;

		bool JogBack, JogForward;
		bool StrafeLeft, StrafeRight;
		bool inCombatMode;        

		//PublicMethods
		public void Set_Default_Values(GlobalUser globalUser)
		{
			this.thisGlobalUser = globalUser;

			this.JogBack = false;
			this.JogForward = false;
			this.StrafeLeft = false;
			this.StrafeRight = false;


			this.turnSmoothTime = 0.2f;
			this.speedSmoothTime = 0.1f;
			
		}


		public void Move()
		{
			 // Speed comes from the character's movement stats. Only the walk speed is scaled, by
			 // the length of the normalized packed keyboard input, which is 1 for any non-zero
			 // input and 0 otherwise.
			 this.Movement_Speed = thisGlobalUser.device_User_KeyBoard_Mouse_Input.LeftShift_Press ? thisGlobalUser._Entity.IdentityData.Character.Body.MOVEMENT_STATS.run_Speed: thisGlobalUser._Entity.IdentityData.Character.Body.MOVEMENT_STATS.walk_Speed * (new Vector2(thisGlobalUser.device_User_KeyBoard_Mouse_Input.inputCache.KB_HV[0], thisGlobalUser.device_User_KeyBoard_Mouse_Input.inputCache.KB_HV[1])).normalized .magnitude;
			// These flags were set by the Animate call at the end of the previous Move, so
			// movement lags input by one call. Translations are in world space along the
			// character's own axes.
			if (this.JogForward)
			{
				thisGlobalUser.transform.Translate(thisGlobalUser.transform.forward * Movement_Speed * Time.deltaTime, Space.World);
			}

			 if (this.JogBack)
			{
				thisGlobalUser.transform.Translate(-thisGlobalUser.transform.forward * Movement_Speed * Time.deltaTime, Space.World);
			}

			if (this.StrafeRight)
			{
				this.thisGlobalUser.transform.Translate(this.thisGlobalUser.transform.right * Movement_Speed * Time.deltaTime, Space.World);
			}

			if (this.StrafeLeft)
			{
				this.thisGlobalUser.transform.Translate(-this.thisGlobalUser.transform.right * Movement_Speed * Time.deltaTime, Space.World);
			}

			Animate();
		}

		public void Animate()
		{
			// Without a network camera nothing is updated, and the direction flags keep their
			// previous values.
			if (this.thisGlobalUser._NetworkCamera ==null)
			{
				return;
			}

			if(this.cameraT == null)
			{ 
				this.cameraT = this.thisGlobalUser._NetworkCamera.transform;
			}
			
			


			Vector2 input = this.thisGlobalUser.device_User_KeyBoard_Mouse_Input. Raw_Keyboard_HorizontalVertical_Input;


			Vector2 inputDir = input.normalized;

			this.thisGlobalUser.animator.SetBool(this.thisGlobalUser.hashIDs.isInCombat, true);

			//  Jog Forward

			if (Input.GetKey(KeyCode.W) && !JogBack && inputDir != Vector2.zero)
			{
				float targetRotation = Mathf.Atan2(inputDir.x, inputDir.y) * Mathf.Rad2Deg + cameraT.eulerAngles.y;
				this.thisGlobalUser.transform.eulerAngles =
				Vector3.up *
				Mathf.SmoothDampAngle(this.thisGlobalUser.transform.eulerAngles.y,
				targetRotation,
				ref turnSmoothVelocity,
				turnSmoothTime);
				JogForward = true;

			}
			else
			{
				JogForward = false;
			}

			//Jog Back

			if (Input.GetKey(KeyCode.S) && !JogForward)
			{
				if (inputDir != Vector2.zero)
				{
					// Backing up only leans the heading. Atan2(x·0.5, 0) is ±90 degrees for any
					// sideways input and 0 for none; scaling by -0.2 gives ∓18 degrees, so S with
					// D faces 18 degrees left of the camera's yaw.
					float targetRotation = Mathf.Atan2(inputDir.x * 0.5f, 0) * Mathf.Rad2Deg * -0.2f + cameraT.eulerAngles.y;
					this.thisGlobalUser.transform.eulerAngles =
					Vector3.up *
					Mathf.SmoothDampAngle(this.thisGlobalUser.transform.eulerAngles.y,
					targetRotation,
					ref turnSmoothVelocity,
					turnSmoothTime);
					
				}
				JogBack = true;
				
			}
			else
			{
				JogBack = false;
			}

			if (JogForward || JogBack)
			{
				this.thisGlobalUser.animator.SetFloat("Vertical", input.y);
			}
			else if (!JogForward || !JogBack)
			{
				this.thisGlobalUser.animator.SetFloat("Vertical", 0.0f);
			}

			//Strafed Left

			if (Input.GetKey(KeyCode.A) && !StrafeRight && !JogForward && !JogBack)
			{
				if (inputDir != Vector2.zero)
				{
					float targetRotation = Mathf.Atan2(inputDir.x * 0.5f, 0) * Mathf.Rad2Deg * -0.2f + cameraT.eulerAngles.y;
					this.thisGlobalUser.transform.eulerAngles =
					Vector3.up *
					Mathf.SmoothDampAngle(this.thisGlobalUser.transform.eulerAngles.y,
					targetRotation,
					ref turnSmoothVelocity,
					turnSmoothTime);
				}
				StrafeLeft = true;
				
			}
			else
			{
				StrafeLeft = false;
			}

			//Strafe Right

			if (Input.GetKey(KeyCode.D) && !StrafeLeft && !JogForward && !JogBack)
			{
				if (inputDir != Vector2.zero)
				{
					float targetRotation = Mathf.Atan2(inputDir.x * 0.5f, 0) * Mathf.Rad2Deg * -0.2f + cameraT.eulerAngles.y;
					this.thisGlobalUser.transform.eulerAngles =
					Vector3.up *
					Mathf.SmoothDampAngle(this.thisGlobalUser.transform.eulerAngles.y,
					targetRotation,
					ref turnSmoothVelocity,
					turnSmoothTime);
				}

				StrafeRight = true;
			}
			else
			{
				StrafeRight = false;
			}

			//Horizontal Value

			if (StrafeLeft || StrafeRight)
			{
				this.thisGlobalUser.animator.SetFloat("Horizontal", input.x);
			}
			else if (!StrafeLeft || !StrafeRight)
			{
				this.thisGlobalUser.animator.SetFloat("Horizontal", 0.0f);
			}


			//Combat Shield Up

			if (Input.GetMouseButtonDown(1) && this.thisGlobalUser._Entity.IdentityData.User_Status.Combat_Status.is_InCombat)
			{
				inCombatMode = true;
				this.thisGlobalUser._Entity.IdentityData.User_Status.Combat_Status.is_blocking = true;
				this.thisGlobalUser.animator.SetBool("isShieldUp", true);
				this.thisGlobalUser.animator.SetBool("isInCombat", true);

			}
			else if (Input.GetMouseButtonUp(1) || !this.thisGlobalUser._Entity.IdentityData.User_Status.Combat_Status.is_InCombat)
			{
				this.inCombatMode = false;
				this.thisGlobalUser._Entity.IdentityData.User_Status.Combat_Status.is_blocking = false;
				this.thisGlobalUser.animator.SetBool("isShieldUp", false);

			}

		}

	}
}
