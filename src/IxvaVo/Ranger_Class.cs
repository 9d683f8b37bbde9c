using UnityEngine;

namespace IxvaVo
{
    // Act as a character controller for movement and buffs
    public class Ranger_Class : MonoBehaviour
    {
        // Calling in the Scriptable data and create instance packets via data-base script
        [SerializeField] public GameClassTemplate RANGER_CLASS_DATA;        // ScriptTable-Object For dynamic data

        public Ability_Dash dash;  
        public Ability_Jump jump;
       

        public GlobalUser thisGlobalUser;


        public void Set_Default_Values(GlobalUser globalUser)
        {
         
            thisGlobalUser = globalUser;
          
            jump = new Ability_Jump { };
            dash = new Ability_Dash { };
        }
        public void _Update() {
        }
    }
}
