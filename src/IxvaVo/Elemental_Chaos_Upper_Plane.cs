namespace IxvaVo {
    public struct Elemental_Chaos_Upper_Plane { }
}
