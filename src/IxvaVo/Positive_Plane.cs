/*
 * The positive plane contains Elysium, whose zone holds the entity dictionary.
 */
namespace IxvaVo {
    public struct Positive_Plane {
        public Elysium _Elysium;
    }
}
