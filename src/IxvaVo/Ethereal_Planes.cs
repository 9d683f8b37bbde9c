/*
 * Pairs the upper and lower ethereal planes in one struct value.
 */
namespace IxvaVo {
    public struct Ethereal_Planes {
        public Ethereal_Upper_Plane ethereal_Upper_Planes;
        public Ethereal_Lower_Plane ethereal_Lower_Planes;
    }
}
