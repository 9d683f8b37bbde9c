/*
 * Declares a member-less ScriptableObject that can be created from the Keybinding asset menu.
 */
using UnityEngine;

namespace IxvaVo.Prototype
{
    [CreateAssetMenu(fileName = "keyBinding", menuName = "Keybinding")]
    public class keyBinding : ScriptableObject
    {
    }
}
