/*
 * Drives a Barbarian's rage ability from keyboard input. Set_Default_Values must run first,
 * because it creates the rage struct and gives it the user's ID, animator and class name. A key
 * press casts rage and records it as the current action. Run_Current_Action_Update then advances
 * the rage timeline once per call and clears the current action when the cast ends. IsCasting
 * reports whether that rage cast is still running.
 */
using UnityEngine;

namespace IxvaVo
{
    // Act as a character controller for movement and buffs
    public class Barbarian_Class : MonoBehaviour
    {
        public GameClassTemplate BARBARIAN_CLASS_DATA;        // ScriptTable-Object For dynamic data

        /// <summary>
        /// Held by value, because Ability_Rage is a struct, so casting and updating must go through
        /// this field.
        /// </summary>
        public Ability_Rage rage;    // Supporting Class
        public Ability_Jump jump;
        public GlobalUser thisGlobalUser;


        // storage for the last activated class that was use, this class is responsible for leting characters use multi-task
        public iAbility_Action current_action;

        public void Set_Default_Values(GlobalUser globalUser)
        {
           
            thisGlobalUser = globalUser;

            rage = new Ability_Rage { };
            rage.DeviceUser_PublicID = thisGlobalUser._Entity.IdentityData.ID;
            rage.Set_Default_Values(globalUser.animator, BARBARIAN_CLASS_DATA.className);
        }

        public bool IsCasting()
        {
            // Both conditions must hold: rage must be the recorded action and its cast flag must
            // still be set. Otherwise the method returns false, including when no action is
            // recorded.
            if (current_action != null && current_action.Get_Name() == iAbility_Action_Name.Rage) {
                if (rage.isCasting == true)
                {
                    return true;
                }
                
            }
            return false;
        }
        // get input from keyboard for unique behavior
        public void Get_Current_Abilities_From_KeyBoard_InPut()
        {
            if (Input.GetKeyDown(BARBARIAN_CLASS_DATA.Abilities[0].Click("Rage")) && Input.GetKey(KeyCode.LeftShift) == false)
            {
                if (rage.isCasting == false) {
                    // Assigning the struct to the interface stores a boxed copy. Only its name is
                    // read later, so the cast state lives in rage.
                    current_action = rage;
                    rage.Cast();
                }
              
            }

            // The second slot only queues a chat log naming the current action. No ability starts.
            if (Input.GetKeyDown(BARBARIAN_CLASS_DATA.Abilities[1].Click("Unarmored Defense")) && Input.GetKey(KeyCode.LeftShift) == false)
            {
                if (current_action != null)
                {

                    GameWorld._Script.chat_Box_Menu.incomingLogs.Enqueue(string.Format("Adding Cancelation Token For{0} to transition into Unarmored Defense!", current_action.Get_Name()));
                }
            }
        }

        public void Run_Current_Action_Update()
        {
            if (current_action != null && current_action.Get_Name() == iAbility_Action_Name.Rage) { 
                rage.Update();
                // Each call advances rage by one step of 10. The action is cleared on the call
                // where Evaluate has just reset isCasting.
                if (rage.isCasting == false) { // on finish
                    current_action = null; // clear
                }
            }
        }
        

      
    }
}
