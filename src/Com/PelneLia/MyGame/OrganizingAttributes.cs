/*
 * Inspector demo: right-clicking the randomNumber field offers an entry that fills it with a
 * random value, and the component's context menu runs a logging function.
 */
using MelvoLor.Utility;
using UnityEngine;

namespace Com.PelneLia.MyGame
{
    public class OrganizingAttributes : MonoBehaviour
    {
        /// <summary>
        /// ContextMenuItem finds RandomNumber by its string name, so renaming that method breaks
        /// the menu entry.
        /// </summary>
        [HeaderAttribute("Right click this 'random number' name!")]
        [SerializeField]
        [ContextMenuItem("Get a random number", "RandomNumber")]
        [Tooltip("Right click this 'random number' name!")]
        float randomNumber;

        [Tooltip("Right click the script component to find an executable function")]
        [ReadOnly_Utility]
        public string HoverThis;

        [ContextMenu("Execute_Function_From_Editor")]
        void Execute_Function_By_Right_Clicking_Script_In_Inspector()
        {
            Debug.Log("Function Executed from inspector");
        }

        void RandomNumber()
        {
           // The float overload of Random.Range can return both 0 and 5.
           randomNumber = Random.Range(0.0f,5.0f);  
        }
    }
}
