using System;

namespace IxvaVo {
    [Serializable]
    public struct Legs_Body_Part_Template_Class { }
}
