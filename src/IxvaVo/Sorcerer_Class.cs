using UnityEngine;

namespace IxvaVo
{
    // Act as a character controller for movement and buffs
    public class Sorcerer_Class : MonoBehaviour
    {
        // Calling in the Scriptable data and create instance packets via data-base script
        [SerializeField] public GameClassTemplate SORCERER_CLASS_DATA;        // ScriptTable-Object For dynamic data
        public GlobalUser thisGlobalUser;


        public void Set_Default_Values() 
        {

        }
    }
}
