/*
 * ScriptableObject asset, created from the Template menu, holding one spell sprite.
 */
using UnityEngine;

[CreateAssetMenu (fileName = "SpellDataBaseTemplate", menuName = "Template/SpellIconsDataBase")]
public class SpellDataBase_Template : ScriptableObject
{
    public Sprite EmberSprite;
}
