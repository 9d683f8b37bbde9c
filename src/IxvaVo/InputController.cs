using System;
using UnityEngine;

namespace IxvaVo {
    [Serializable]
    public struct InputController {
        // NOTE: Don't combine storage even with Dratelin_FPS_Controller_MovementInput(For Character Controller)
        // They will be interfereing with each other
        
        //input action_map:player_movement_input_action input: Move_Vector2
        public float Vertical; 
        public float Horizontal;
        
        //input action_map:player_movement_input_action input: Look_Vector2
        public Vector2 MouseInput;

    }
}
