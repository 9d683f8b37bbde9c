using System;
using MelvoLor;

using UnityEngine;

using IxvaVo;

namespace IxvaVo.GameContent {
        [Serializable]
        public struct Quest_Task_Action_Cill_Collect
        {
            public string target_name;
            public int amount_required; // amount to kill need <======
            public int amount_done; // total amount completed so far
            public Vector3Template location; // target location
            public float acceptable_Execution_Radius_From_Location; // checks a range before executing
        }
}
