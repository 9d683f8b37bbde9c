/*
 * Stores the intro zone's tutorial lines as public string fields and writes their text in Awake,
 * so values typed into the inspector are overwritten at runtime. Each line has a matching Complete
 * flag and most groups have a counter. Nothing in this class reads or changes those flags or
 * counters, so they start false and zero unless set in the inspector. The four UI Text boxes, the
 * Sentence array and textLineTypingComplete are likewise only held here, and a single instance is
 * published through _Script in OnEnable.
 */
using MelvoLor;
using System;
using UnityEngine;
using MelvoLor.Utility;
using TMPro;
using UnityEngine.UI;

namespace IxvaVo
{
    public class Zone1_Intro_DialogueTemplate : MonoBehaviour
    {
        /// <summary>
        /// Set by the first instance to be enabled; later instances remove this component.
        /// </summary>
        public static Zone1_Intro_DialogueTemplate _Script;

        /// <summary>
        /// These are legacy UnityEngine.UI Text components rather than TextMeshPro text.
        /// </summary>
        public Text DialogueText_Box1;
        public Text DialogueText_Box2;
        public Text DialogueText_Box3;
        public Text DialogueText_Box4;

        public String[] Sentence;

        /// <summary>
        /// The four movement lines pair with flags one to four, and Awake fills all four strings.
        /// </summary>
        public int MovementIntruction_Count;
        //movement Instructions
        public string MovementInstruction1;
        public bool MovementInstruction1_Complete;
        
        public string MovementInstruction2;
        public bool MovementInstruction2_Complete;
        
        public string MovementInstruction3;
        public bool MovementInstruction3_Complete;
        public string MovementInstruction4;
        public bool MovementInstruction4_Complete;
        
        //Angel Instructions
        public int Angel_dialogueLineCount;
        /// <summary>
        /// Group-level flag for the angel lines, separate from the four per-line flags below.
        /// </summary>
        public bool AngelInstructions_Complete;
        public string AngelInstruction1;
        public bool AngelInstruction1_Complete;
        
        public string AngelInstruction2;
        public bool AngelInstruction2_Complete;
        
        public string AngelInstruction3;
        public bool AngelInstruction3_Complete;
        
        public string AngelInstruction4;
        public bool AngelInstruction4_Complete;
        
        //Guardian Ember Text
        public int GuardianEmberTextLine_Count;
        /// <summary>
        /// Group-level flag for the Guardian Ember lines; this group has eight text and flag pairs.
        /// </summary>
        public bool GuardianEmber_DialogueComplete;
        public string GuardianEmber_TutorialText1;
        public bool GuardianEmber_TutorialText1_Complete;

        public string GuardianEmber_TutorialText2;
        public bool GuardianEmber_TutorialText2_Complete;
        public string GuardianEmber_TutorialText3;
        public bool GuardianEmber_TutorialText3_Complete;
        public string GuardianEmber_TutorialText4;
        public bool GuardianEmber_TutorialText4_Complete;
        public string GuardianEmber_TutorialText5;
        public bool GuardianEmber_TutorialText5_Complete;
        public string GuardianEmber_TutorialText6;
        public bool GuardianEmber_TutorialText6_Complete;
        public string GuardianEmber_TutorialText7;
        public bool GuardianEmber_TutorialText7_Complete;
        /// <summary>
        /// Awake assigns texts one to seven only, so this eighth line keeps its serialized
        /// inspector value, which may be empty.
        /// </summary>
        public string GuardianEmber_TutorialText8;
        public bool GuardianEmber_TutorialText8_Complete;

        //INventory Tutorial Text
        public int inventoryTutorialDialogueCount;
        /// <summary>
        /// Unlike the movement, angel and Guardian Ember groups, the inventory and damage groups
        /// have a counter but no group-level complete flag.
        /// </summary>
        public string Inventory_Tutorial_Text1;
        public bool Inventory_Tutorial_Text1_Complete;
        public string Inventory_Tutorial_Text2;
        public bool Inventory_Tutorial_Text2_Complete;
        public string Inventory_Tutorial_Text3;
        public bool Inventory_Tutorial_Text3_Complete;
        public string Inventory_Tutorial_Text4;
        public bool Inventory_Tutorial_Text4_Complete;

        //Damage Tutorial Text
        public int DamageTutorial_Count;
        public string Damage_TutorialText1;
        public bool Damage_TutorialText1_Complete;
        public string Damage_TutorialText2;
        public bool Damage_TutorialText2_Complete;

        /// <summary>
        /// Flag for whether the current line has finished typing; nothing in this class sets it.
        /// </summary>
        public bool textLineTypingComplete;
        
        void OnEnable()
        {
            if (_Script == null)
            {
                _Script = this;
            }
            else if (_Script != this)
            {
                // Destroy(this) removes only this component; the GameObject and its other
                // components stay.
                Destroy(this);
            }
        }
        
        /// <summary>
        /// Awake runs before OnEnable, so even a duplicate that OnEnable then destroys fills in its
        /// strings first.
        /// </summary>
        void Awake()    
        {
            //Assign Opening Angel Instruction Text
            
            MovementInstruction1 = "Use WASD to move and your Mouse to Look around.";
            MovementInstruction2 = "Excellent! If You click [Escape] you will find ways to adjust yourself to this world!";
            MovementInstruction3 = "Now that you know how to move and look around. Try going to your spawner, I'm sure she's waiting to greet you!";
            MovementInstruction4 = "To Jump [SpaceBar].";
            // The angel lines are filled in the same pass, so all four are set before this
            // object's OnEnable and Start run.
            AngelInstruction1 = "Welcome To The Astral Plane young spirit.";
            AngelInstruction2 = "Your spawning has a great purpose, which is to increase the population of those existing on the lower plane. ";
            AngelInstruction3 = "In Order to pass through this realm, you must complete few challenges. Are you ready?";
            AngelInstruction4 = "Great! Now I shall manifest the key to the gates. Good Luck!";
            
            //Assign Guardian Ember Tutorial
            GuardianEmber_TutorialText1 = "Hi There Young Spirit";
            GuardianEmber_TutorialText2 = "I am Garyx, The Guardian Angel of Flames";
            GuardianEmber_TutorialText3 = "I will assit you with power-ups and new vessels.";
            GuardianEmber_TutorialText4 = "If you retrieve an ember from below!";
            GuardianEmber_TutorialText5 = "You are back! Now, let me see the tressure!...";
            GuardianEmber_TutorialText6 = "Splended! Every living spirit has its own dimesion for storing any item, an INVENTORY. It's automatic, all you have to is think about it and BOOM!...";
            GuardianEmber_TutorialText7 = "You are one smart little spirit...Keep listening to your inner voice and you shall never go astray";

            
            Inventory_Tutorial_Text1 = "Click the 'I' button on your keyboard to find out where you kept the tressure.";
            Inventory_Tutorial_Text2 = "That is your inventory. You can only keep 20 items in it, the item's size does not matter.";
            Inventory_Tutorial_Text3 = "You are soul-bound to your inventory and the weight of the item within it adds on to your own weight.";
            Inventory_Tutorial_Text4 = "Remember 'I' is for Inventory. Now, Click 'I' to close your inventory.";
            
            //Assigning Damage Tutorial Values
            Damage_TutorialText1 =
                "Yey! You've taken your very first leap! However, you've also taken a decent amount of fall damage! Sadly, getting damaged is not a good thing.";
            // The damage group has only two lines, matching its two text and flag pairs.
            Damage_TutorialText2 =
                "If your healthbar, which is at the top left drops to zero Deva will have to reset and respawn you.Please be careful, I dont think this place is safe.";


        }
        
    }
}
