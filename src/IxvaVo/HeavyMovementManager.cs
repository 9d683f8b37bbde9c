// Base of HeavyMovementAnimations: moves the character along its own axes, as the heavy-movement struct does.
using UnityEngine;

namespace IxvaVo
{
    public class HeavyMovementManager : MonoBehaviour
    {
        public float walkSpeed = 1.5f, runSpeed = 4f;

        protected virtual void Awake() { }

        protected virtual void Update()
        {
            Vector3 input = new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical")).normalized;
            transform.Translate(input * (Input.GetKey(KeyCode.LeftShift) ? runSpeed : walkSpeed) * Time.deltaTime);
        }
    }
}
