/*
 * The upper planes hold the positive plane, on the path down to Elysium.
 */
namespace IxvaVo {
    public struct Upper_Planes {
        public Positive_Plane positive_Plane;
    }
}
