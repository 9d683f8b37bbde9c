namespace IxvaVo {
    public struct Ethereal_Upper_Plane { }
}
