/*
 * Fades the Light on this object linearly to zero over life seconds, then optionally removes the
 * Light component.
 */
using UnityEngine;

namespace EpicToonFX
{
    public class ETFXLightFade : MonoBehaviour
    {
        [Header("Seconds to dim the light")]
        public float life = 0.2f;

        public bool killAfterLife = true;
        /// <summary>
        /// Cached in Start, together with the starting intensity that sets the fade rate.
        /// </summary>
        Light li;
        float initIntensity;
        // Use this for initialization
        void Start()
        {
            if (gameObject.GetComponent<Light>())
            {
                li = gameObject.GetComponent<Light>();
                initIntensity = li.intensity;
            }
            else
            {
                print("No light object found on " + gameObject.name);
            }
        }

        void Update()
        {
            if (gameObject.GetComponent<Light>())
            {
                // Each frame removes the share of the starting intensity that matches the elapsed
                // fraction of life. With intensity 2 and life 0.2 at 60 fps, about 0.167 goes per
                // frame, so the light is dark after about 12 frames.
                li.intensity -= initIntensity * (Time.deltaTime / life);

                if ((killAfterLife) && (li.intensity <= 0))
                {
                    // Only the Light component is destroyed; the GameObject stays alive.
                    Destroy(gameObject.GetComponent<Light>());
                }


            }
        }

    }
}
