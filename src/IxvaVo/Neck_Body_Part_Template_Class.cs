using System;

namespace IxvaVo {
    [Serializable]
    public struct Neck_Body_Part_Template_Class { }
}
