/*
 * An outer plane: a name plus the astral plane tree beneath it.
 */
namespace IxvaVo {
    public struct Outer_Plane_Of_Existance {
        public string name;
        public Astral_Plane _Astral_Plane;
    }
}
