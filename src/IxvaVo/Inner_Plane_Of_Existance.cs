/*
 * An inner plane of existence, identified only by its name string.
 */
namespace IxvaVo {
    public struct Inner_Plane_Of_Existance {
        public string name;
    }
}
