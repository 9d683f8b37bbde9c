/*
 * Pairs the upper and lower elemental chaos plane records in one value.
 */
namespace IxvaVo {
    public struct Elemental_Chaos {
        public Elemental_Chaos_Upper_Plane elemental_Chaos_Upper_Plane;
        public Elemental_Chaos_Lower_Plane elemental_Chaos_Lower_Plane;
    }
}
