/*
 * Keybind ability groups; Undefined is 0 and is the default for unset fields.
 */
namespace IxvaVo {
    public enum KeyBind_Ability_Category {
        Undefined,
        Generic,
        Music
    }   
}
