/*
 * Character classes; None comes first as 0, so an unassigned CLASS field reads as None.
 */
namespace IxvaVo {
    public enum GameClassName {
        None,
        Barbarian,
        Bard,
        Druid,
        Cleric,
        Fighter,
        Monk,
        Paladin,
        Ranger,
        Rogue,
        Sorcerer,
        Warlock,
        Wizard
    }
}
