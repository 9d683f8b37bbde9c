/*
 * Drives a CharacterController. On the ground, the vertical axis sets the horizontal velocity; in
 * the air, vertical speed carries over between frames. Holding space resets that speed to
 * jumpSpeed every frame, so the character keeps rising, and gravity is subtracted before each
 * Move.
 */
using UnityEngine;

public class FlightControllerManager : MonoBehaviour
{
    public float speed, rotateSpeed, jumpSpeed;
    public float gravity;
    Vector3 moveDirection = Vector3.zero;
    private CharacterController characterController;
    int jumps;
    bool Fly;

    // Start is called before the first frame update
    void Start()
    {
        // These assignments override any values set in the inspector.
        speed = 6.0f; rotateSpeed = 6.0f; jumpSpeed = 8.0f; gravity = 20.0f;
        characterController = GetComponent<CharacterController>();


    }

    // Update is called once per frame
    void Update()
    {
      
        // Fly is cleared every frame, so the branch below depends on isGrounded alone.
        Fly = false;



        if (characterController.isGrounded && !Fly)
        {

            // We are grounded, so recalculate movedirection directly from axes
            moveDirection = new Vector3(0, 0, Input.GetAxis("Vertical"));
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= speed;
            Debug.Log($"grounded");
        }
        else
        {
            // Carrying moveDirection.y over from the previous frame lets gravity accumulate; with
            // rotation only about Y, TransformDirection leaves y unchanged.
            moveDirection = new Vector3(0, moveDirection.y, Input.GetAxisRaw("Vertical"));
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection.x *= speed;
            moveDirection.z *= speed;
        }




        if (Input.GetKey(KeyCode.Space))
        {
    
            moveDirection.y = jumpSpeed;
        }

        // Turns by the raw axis value, one degree per frame for a held key.
        transform.Rotate(0, Input.GetAxisRaw("Horizontal"), 0);

        // Example at 50 fps holding space: y = 8 - 20 × 0.02 = 7.6, so Move raises the character
        // 0.152 units that frame.
        moveDirection.y -= gravity * Time.deltaTime;
        characterController.Move(moveDirection * Time.deltaTime);

    }
}
