/*
 * Spins the object every frame at rotateVector degrees per second, around its own axes or the
 * world axes depending on rotateSpace.
 */
using UnityEngine;

namespace EpicToonFX
{
    public class ETFXRotation : MonoBehaviour
    {
        [Header("Rotate axises by degrees per second")]
        public Vector3 rotateVector = Vector3.zero;

        public enum spaceEnum { Local, World };

        public spaceEnum rotateSpace;

        void Start()
        {

        }

        void Update()
        {
            if (rotateSpace == spaceEnum.Local)
            {
                // Scaling by frame time makes the rate independent of frame rate: a y of 90 turns
                // a quarter circle each second.
                transform.Rotate(rotateVector * Time.deltaTime);

            }
            if (rotateSpace == spaceEnum.World)
            {
                transform.Rotate(rotateVector * Time.deltaTime, Space.World);
            }
        }
    }
}
