namespace IxvaVo {
    public struct Negative_Plane { }
}
