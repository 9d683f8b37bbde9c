/*
 * Wraps the material plane inside the ethereal middle plane structure.
 */
namespace IxvaVo {
    public struct Ethereal_Middle_Plane {
        public Material_Plane material_Plane;
    }
}
