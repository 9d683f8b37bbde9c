using System;

namespace IxvaVo {
    [Serializable]
    public struct Wist_Body_Part_Template_Class { }
}
