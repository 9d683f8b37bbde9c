/*
 * A component that animates combat-mode movement. Every frame, after the base class update, it
 * reads the raw horizontal and vertical axes, turns the transform relative to cameraT, sets
 * direction flags, and writes the Vertical, Horizontal and isShieldUp animator parameters. The
 * logic matches the heavy movement struct, except that it reads input directly and tests S before
 * W, so backing up wins when both keys start together.
 */
using UnityEngine;

namespace IxvaVo
{
	[DisallowMultipleComponent]
	public class HeavyMovementAnimations : HeavyMovementManager
	{
		//Cache
		Animator animator;

		/// <summary>
		/// Read without a null check in Update, so it must be assigned in the Inspector.
		/// </summary>
		[SerializeField] Transform cameraT;

		public float turnSmoothTime = 0.2f;
		float turnSmoothVelocity;

		public float speedSmoothTime = 0.1f;
		
		//Cache Check
		bool JogBack, JogForward;
		bool JogLeft, JogRight;
		bool inCombatMode;


		/// <summary>
		/// Runs the base Awake first. inCombatMode is private and set only here, so the shield
		/// below follows the right mouse button alone.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			JogBack = false;
			JogForward = false;
			JogLeft = false;
			JogRight = false;
			inCombatMode = true;
		}



		void Start()
		{
			animator = GetComponent<Animator>();
			// Update writes through animator, so an Animator must sit on this object; isInCombat
			// is set only once, here.
			animator.SetBool("isInCombat", true);
		}



		// Update is called once per frame
		protected override void Update()
		{
			base.Update();


			//---------------------
			//Animation Update
			//---------------------


			Vector2 input = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
			Vector2 inputDir = input.normalized;


			//Backwards
			if (Input.GetKey(KeyCode.S) && JogForward == false)
			{
				if (inputDir != Vector2.zero)
				{
					// Any sideways input while backing up leans the heading 18 degrees off the
					// camera's yaw, away from the pressed side.
					float targetRotation = Mathf.Atan2(inputDir.x * 0.5f, 0) * Mathf.Rad2Deg * -0.2f + cameraT.eulerAngles.y;
					transform.eulerAngles =
					Vector3.up *
					Mathf.SmoothDampAngle(transform.eulerAngles.y,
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

			//Forward
			if (Input.GetKey(KeyCode.W) && JogBack == false && inputDir != Vector2.zero)
			{
				float targetRotation = Mathf.Atan2(inputDir.x, inputDir.y) * Mathf.Rad2Deg + cameraT.eulerAngles.y;
				transform.eulerAngles =
				Vector3.up *
				Mathf.SmoothDampAngle(transform.eulerAngles.y,
				targetRotation,
				ref turnSmoothVelocity,
				turnSmoothTime);
				JogForward = true;

			}
			else
			{
				JogForward = false;
			}
			//---------------------

			if (JogForward || JogBack)
			{
				animator.SetFloat("Vertical", input.y);
			}
			else if(JogForward == false || JogBack == false)
			{
				animator.SetFloat("Vertical", 0.0f);

			}

			//---------------------

			//Left
			if (Input.GetKey(KeyCode.A) && JogRight == false && JogForward == false && JogBack == false)
			{
				if (inputDir != Vector2.zero)
				{
					float targetRotation = Mathf.Atan2(inputDir.x * 0.5f, 0) * Mathf.Rad2Deg * -0.2f + cameraT.eulerAngles.y;
					transform.eulerAngles =
					Vector3.up *
					Mathf.SmoothDampAngle(transform.eulerAngles.y,
					targetRotation,
					ref turnSmoothVelocity,
					turnSmoothTime);
				}
				JogLeft = true;
			}
			else
			{
				JogLeft = false;
			}
            //---------------------
            //Right
            if (Input.GetKey(KeyCode.D) && JogLeft == false && JogForward == false && JogBack == false)
			{
				if (inputDir != Vector2.zero)
				{
					float targetRotation = Mathf.Atan2(inputDir.x * 0.5f, 0) * Mathf.Rad2Deg * -0.2f + cameraT.eulerAngles.y;
					transform.eulerAngles =
					Vector3.up *
					Mathf.SmoothDampAngle(transform.eulerAngles.y,
					targetRotation,
					ref turnSmoothVelocity,
					turnSmoothTime);
				}

				JogRight = true;
			}
			else
			{
				JogRight = false;
			}
			//---------------------

			if (JogLeft || JogRight)
			{
				animator.SetFloat("Horizontal", input.x);
			}
			else if(JogLeft == false || JogRight == false)
			{
				animator.SetFloat("Horizontal", 0.0f);

			}
			//---------------------

			if (Input.GetMouseButtonDown(1) && inCombatMode == true)
			{
				animator.SetBool("isShieldUp", true);
			}

			else if (Input.GetMouseButtonUp(1) || inCombatMode == false)
			{
				animator.SetBool("isShieldUp", false);
			}
		}
	}
}
