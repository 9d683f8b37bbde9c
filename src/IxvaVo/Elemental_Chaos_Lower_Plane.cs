namespace IxvaVo {
    public struct Elemental_Chaos_Lower_Plane { }
}
