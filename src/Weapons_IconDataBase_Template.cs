/*
 * ScriptableObject asset, created from the Template menu, holding one sword sprite.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DataBaseTemplate", menuName = "Template/WeaponIconsDataBase")]
public class Weapons_IconDataBase_Template : ScriptableObject
{
    public Sprite ShortSword_sprite;

}
