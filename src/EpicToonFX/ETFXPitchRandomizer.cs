/*
 * Once at start, multiplies the AudioSource pitch by a random factor within ±randomPercent, so 10
 * gives a factor between 0.9 and 1.1.
 */
using UnityEngine;

namespace EpicToonFX
{
    public class ETFXPitchRandomizer : MonoBehaviour
    {
        public float randomPercent = 10;

        
        void Start()
        {
            GetComponent<AudioSource>().pitch *= 1 + Random.Range(-randomPercent / 100, randomPercent / 100);
        }
    }
}
