/*
 * Serializable group of movement tuning values shown in the inspector: turn and speed smoothing
 * times, walk and run speeds, and jump height, with spacing between them.
 */
using MelvoLor.Utility;
using UnityEngine;

namespace IxvaVo
{
    [System.Serializable]
    public class BODY_MOVEMENT_STATS
    {
        [Space(10)]
        [ReadOnly_Utility] public float turn_SmoothTime = 0.2f;
        [Space(10)]

        [ReadOnly_Utility] public float speed_SmoothTime = .1f;
        [Space(10)]
        public float walk_Speed = 1.5f;
        [Space(10)]
        public float run_Speed = 4;
        [Space(10)]
        public float jumpHeight = 50;
    }
}
