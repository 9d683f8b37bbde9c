using System;

namespace IxvaVo {
    [Serializable]
    public struct Arms_Body_Part_Template_Class { }
}
