/*
 * Keyboard flight for an animated character: the vertical axis moves it forward and the horizontal
 * axis turns it. Space lifts it and sets the animator's isFlying flag, which the ground clears.
 * While the CharacterController reports no ground, it sinks 0.05 units per frame.
 */
using UnityEngine;

public class Flight : MonoBehaviour
{
    public float speed = 10.0f;
    public float rotationSpeed = 100.0f;
    Animator anim;
    CharacterController characterController_GroundDetector;

    void Start()
    {
        anim = GetComponent<Animator>();
        characterController_GroundDetector = GetComponent<CharacterController>();
    }

    void Update()
    {
        float translation = Input.GetAxis("Vertical") * speed;
        float rotation = Input.GetAxis("Horizontal") * rotationSpeed;
        translation *= Time.deltaTime;
        rotation *= Time.deltaTime;
        transform.Translate(0, 0, translation);
        transform.Rotate(0, rotation, 0);



        if (Input.GetKey("space")){
            anim.SetBool("isFlying", true);
            // Lifts one unit per frame, not scaled by deltaTime.
            transform.Translate(0, 1, 0);

        }

        if (characterController_GroundDetector.isGrounded){
            anim.SetBool("isFlying", false);

        }else if(!characterController_GroundDetector.isGrounded){
            transform.Translate(0, -.05f, 0);
        }
      

    }
}
