/*
 * Keeps the controller settings: the generic action key bindings, the mouse sensitivity sliders
 * and the key-rebinding state. A key-binding Menu_Ui_Button sets isBindingKey and
 * current_Menu_Ui_Button. This struct's Update then checks held keys against the fixed bindings,
 * and for Crouch it fills and shows the pop-up window and stores that key in SelectedKey. The
 * pop-up's overwrite button then calls Rebind_Key, which moves the stored key onto the current
 * button's binding slot. Update runs only when its owner calls it, since this is a struct and not
 * a MonoBehaviour.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace IxvaVo
{
    //GameSetting_Controller_Menu_Panel

    [System.Serializable]
    public struct GameSetting_Controller_Menu_Panel : iMenu_Ui_Panel
    {
        public GameObject Content_ScrollView;
        public Button Panel_Button;

        //Key Binding Fields
        public Ability_Slot[] Gameplay_Keyboard_Generic_Action_Abilities_Keys;
        public Ability_Slot[] GamePlay_Keyboard_Music_Nagation_Keys;
        public Slider MouseX_Sensitivity, MouseY_Sensitivity;

        /// <summary>
        /// Set when a key-binding button is clicked and cleared by Menu_Ui_Button.OnPointerExit.
        /// Update only checks held keys while it is true.
        /// </summary>
        [HideInInspector]
        public bool isBindingKey;
        /// <summary>
        /// The key waiting to be moved by Rebind_Key. It is filled when a held key matches the
        /// Crouch binding.
        /// </summary>
        public KeyCode SelectedKey;

        [SerializeField] 
        Menu_Ui_Button[] menu_Ui_Keybind_Buttons;


        /// <summary>
        /// The button whose binding is being changed. It is null once OnPointerExit has run, and
        /// Rebind_Key reads it without a null check.
        /// </summary>
        public Menu_Ui_Button current_Menu_Ui_Button;

        //====================================================================================
        public void Set_Default_Values()
        {
            // Writes each Generic button's label from the key binding at the same index. Button i
            // and binding i must stay aligned, and a Generic button's index must be within the
            // bindings array.
            for (int i = 0; i < menu_Ui_Keybind_Buttons.Length; i++)
            {
                if (menu_Ui_Keybind_Buttons[i].keyBind_Ability_Category == KeyBind_Ability_Category.Generic)
                {
                    menu_Ui_Keybind_Buttons[i].binded_Key_Title_Text.text = Gameplay_Keyboard_Generic_Action_Abilities_Keys[i].Activation_KeyCode.ToString();
                }
            }
        }
        //=========================================================================================================================================
        public void onClick_OpenTab()
        {

        }
        /// <summary>
        /// Toggles the scroll view: hides it if visible, otherwise shows it.
        /// </summary>
        public void onClick_Escape_Button()
        {
            if (Content_ScrollView.activeInHierarchy) { Content_ScrollView.SetActive(false); return; }
            Content_ScrollView.SetActive(true);
        }
        public void onClick_Back_Button()
        {

        }
        public void onClick_Next_Button()
        {

        }
        public void onMouseDrag(BaseEventData data)
        {

        }

        //Invert Camera Rotation =========================================================================================================================================
        public void OnClick_Invert_Camera_X()
        {

        }
        public void OnClick_Invert_Camera_Y()
        {

        }

        //Key Set Tools =========================================================================================================================================
        public void Update()
        {
            // Rebind_Key is reached from here only when the check below returns false. That check
            // returns true on every path in this code.
            if (isBindingKey == true)
            {
                if (Is_User_Attempting_To_Overwriting_And_Already_Existing_KeyBind() == false) { Rebind_Key(); }
            }
        }
      
        /// <summary>
        /// Checks the held keys against fixed binding slots: index 0 must be Crouch, 1 Interact, 2
        /// Jump, 3 Mount_Skill, 4 Slide, 5 Voice_Chat and 6 Sprint. Click gives None when a slot's
        /// name doesn't match, so renaming or reordering a slot turns off its check.
        /// </summary>
        bool Is_User_Attempting_To_Overwriting_And_Already_Existing_KeyBind()
        {
            if (Input.GetKey(Gameplay_Keyboard_Generic_Action_Abilities_Keys[0].Click("Crouch")))
            {
                // The label check skips the case where the button being rebound already shows the
                // Crouch key.
                if (current_Menu_Ui_Button.binded_Key_Title_Text.text != Gameplay_Keyboard_Generic_Action_Abilities_Keys[0].Activation_KeyCode.ToString())
                {
                    if(UiManager._Script != null) 
                    {
                       
                        // The prompt is filled only while the pop-up is closed, so a key held over
                        // several frames writes it once. The lines at index 1 and 2 must exist in
                        // ReadMe_Prompt_Panel_TextLines.
                        if (UiManager._Script.PopUp_Windows.PopUp_Windows_Panel.activeInHierarchy == false )
                        {
                            UiManager._Script.PopUp_Windows.ReadMe_Prompt_Panel_TextLines[1].text = "The Key You Are Trying To Bind Is Already Linked to Crouch";
                            UiManager._Script.PopUp_Windows.ReadMe_Prompt_Panel_TextLines[2].text = "Click Overwrite to Rebind the key, or Cancel to keep the key - bind default state";
                            UiManager._Script.PopUp_Windows.PopUp_Windows_Panel.SetActive(true);
                            SelectedKey = Gameplay_Keyboard_Generic_Action_Abilities_Keys[0].Activation_KeyCode;
                            return true; 
                        }                      
                    }               
                }  
            }
            // Matches on the other bindings only log a message and block the rebind. They don't
            // open the pop-up or set SelectedKey.
            if (Input.GetKey(Gameplay_Keyboard_Generic_Action_Abilities_Keys[1].Click("Interact")))
            {
                Debug.Log("The Key You Are Trying To Bind Is Already Linked to Interact. Click Overwrite to Rebind the key, or Cancel to keep the key-bind default state");
                return true;
            }
            if (Input.GetKey(Gameplay_Keyboard_Generic_Action_Abilities_Keys[2].Click("Jump")))
            {
                Debug.Log("The Key You Are Trying To Bind Is Already Linked to Jump. Click Overwrite to Rebind the key, or Cancel to keep the key-bind default state");
                return true;
            }
            if (Input.GetKey(Gameplay_Keyboard_Generic_Action_Abilities_Keys[3].Click("Mount_Skill")))
            {
                Debug.Log("The Key You Are Trying To Bind Is Already Linked to your Mount's Skill. Click Overwrite to Rebind the key, or Cancel to keep the key-bind default state");
                return true;
            }
            if (Input.GetKey(Gameplay_Keyboard_Generic_Action_Abilities_Keys[4].Click("Slide")))
            {
                Debug.Log("The Key You Are Trying To Bind Is Already Linked to Slide. Click Overwrite to Rebind the key, or Cancel to keep the key-bind default state");
                return true;
            }
            if (Input.GetKey(Gameplay_Keyboard_Generic_Action_Abilities_Keys[5].Click("Voice_Chat")))
            {
                Debug.Log("The Key You Are Trying To Bind Is Already Linked to Voice_Chat. Click Overwrite to Rebind the key, or Cancel to keep the key-bind default state");
                return true;
            }
            if (Input.GetKey(Gameplay_Keyboard_Generic_Action_Abilities_Keys[6].Click("Sprint")))
            {
                Debug.Log("The Key You Are Trying To Bind Is Already Linked to Sprint. Click Overwrite to Rebind the key, or Cancel to keep the key-bind default state");
                return true;
            }
            return true;
        }

        /// <summary>
        /// Moves SelectedKey from whichever other Generic slot holds it onto the current button's
        /// slot, and leaves the old slot unbound. For example, with the current button at index 3
        /// and SelectedKey equal to slot 0's key, slot 3 gets that key, slot 0 becomes None, and
        /// button 0's label reads "None". Other categories are left unchanged.
        /// </summary>
        public void Rebind_Key()
        {
            if(current_Menu_Ui_Button.keyBind_Ability_Category == KeyBind_Ability_Category.Generic)
            {
                for (int i = 0; i < Gameplay_Keyboard_Generic_Action_Abilities_Keys.Length; i++)
                {
                    // Skipping the button's own index keeps a slot from being matched against
                    // itself and cleared to None.
                    if(current_Menu_Ui_Button.keyBind_Ability_Category_Array_Index != i)
                    {
                        if (SelectedKey == Gameplay_Keyboard_Generic_Action_Abilities_Keys[i].Activation_KeyCode)
                        {
                            current_Menu_Ui_Button.binded_Key_Title_Text.text = Gameplay_Keyboard_Generic_Action_Abilities_Keys[i].Activation_KeyCode.ToString();
                            Gameplay_Keyboard_Generic_Action_Abilities_Keys[current_Menu_Ui_Button.keyBind_Ability_Category_Array_Index].Activation_KeyCode = Gameplay_Keyboard_Generic_Action_Abilities_Keys[i].Activation_KeyCode;
                            Gameplay_Keyboard_Generic_Action_Abilities_Keys[i].Activation_KeyCode = KeyCode.None;
                            menu_Ui_Keybind_Buttons[i].binded_Key_Title_Text.text = Gameplay_Keyboard_Generic_Action_Abilities_Keys[i].Activation_KeyCode.ToString();
                        }
                    }                    
                }
            }    
        }

        public void Apply_Key_To_AbilitySlot(string button_ability_Name)
        {
            if (button_ability_Name == Gameplay_Keyboard_Generic_Action_Abilities_Keys[0].name)
            {
                
            }
        }
        //=========================================================================================================================================
    }
    //=========================================================================================================================================
}
