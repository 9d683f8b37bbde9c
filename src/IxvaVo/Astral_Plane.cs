/*
 * Groups the upper and lower plane structs under one astral plane value.
 */
namespace IxvaVo {
    public struct Astral_Plane {
        public Upper_Planes upper_Planes;
        public Lower_Planes lower_Planes;
    }
}
