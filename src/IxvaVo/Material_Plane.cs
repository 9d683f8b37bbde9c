/*
 * The material plane holds the NeverRage value as its single member.
 */
namespace IxvaVo {
    public struct Material_Plane {
        public NeverRage neverRage;
    }
}
