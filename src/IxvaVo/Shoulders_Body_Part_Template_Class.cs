using System;

namespace IxvaVo {
    [Serializable]
    public struct Shoulders_Body_Part_Template_Class { }
}
