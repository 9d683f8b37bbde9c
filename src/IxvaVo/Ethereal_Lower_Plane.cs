namespace IxvaVo {
    public struct Ethereal_Lower_Plane { }
}
