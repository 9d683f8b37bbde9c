using System;

namespace IxvaVo {
    [Serializable]
    public struct HumanoidModel_Leg { }
}
