using System;

namespace IxvaVo {
    [Serializable]
    public struct Hands_Body_Part_Template_Class { }
}
