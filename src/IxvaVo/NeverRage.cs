namespace IxvaVo {
    public struct NeverRage { }
}
