/*
 * The lower planes hold the negative plane as their single member.
 */
namespace IxvaVo {
    public struct Lower_Planes {
        public Negative_Plane _Negative_Plane;
    }
}
