/*
 * Declares serializable records for consumable items and enchantments, with every field marked
 * ReadOnly_Utility. An enchantment nests an ENCHANTMENT_BUFFS record, which in turn nests a
 * head-recovery buff record.
 */
using System;
using UnityEngine;
using MelvoLor.Utility;

[Serializable]
    public class Consumbale_Item_Identity_Template_Class
    {
        [ReadOnly_Utility]
        public string NAME;
        [ReadOnly_Utility]
        public string ID;

        //TIMESTAMP
        [ReadOnly_Utility]
        public string TIME_ACQUIRED;

        /// <summary>
        /// AGE and AMOUNT_FADED are plain floats with no units or range enforced here.
        /// </summary>
        [ReadOnly_Utility]
        public float AGE;

        //ENHANCEMENTS
        [ReadOnly_Utility]
        public float AMOUNT_FADED;
    }
    





    [Serializable]
    public class Enchantment_Template_Class
    {
        [ReadOnly_Utility]
        public string NAME;
        [ReadOnly_Utility]
        public string ID;
        [ReadOnly_Utility]
        public float RANK;

        //TIMESTAMP
        [ReadOnly_Utility]
        public string TIME_ACQUIRED;

        //ENHANCEMENTS
        [ReadOnly_Utility]
        public string AMOUNT_FADED;
        /// <summary>
        /// AMOUNT_FADED above is a string on enchantments, unlike the float of the same name on
        /// consumables, so values cannot be copied between the two directly.
        /// </summary>
        [ReadOnly_Utility]
        public ENCHANTMENT_BUFFS BUFFS;
    }

    [Serializable] public class ENCHANTMENT_BUFFS
    {
        [ReadOnly_Utility]
        public float ATTACK_SPEED_BUFF;
        [ReadOnly_Utility]
        public float MOVEMENT_SPEED_BUFF;

        [ReadOnly_Utility]
        public float REGENERATION_SPEED_BUFF;

        [ReadOnly_Utility]
        public ENCHANTMENT_HEAD_RECOVERY_BUFFS HEAD_RECOVERY_BUFFS;

    }
