using System;

namespace IxvaVo {
    [Serializable]
    public struct Chest_Body_Part_Template_Class { }
}
