/*
 * Editor-creatable asset that holds one class's data: its class name, symbol sprite, and the lists
 * of ability and feat slots that class components index into.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxvaVo
{
    [CreateAssetMenu(fileName = "Class", menuName = "Template/ClassTemplate")]
    public class GameClassTemplate : ScriptableObject 
    {
        public GameClassName className;
        public Sprite ClassSymbol;
        // each index shoud have a equiped comvo slot
        public List<Ability_Slot> Abilities = new List<Ability_Slot>();
        public List<Ability_Slot> Feats = new List<Ability_Slot>();
    }
}
