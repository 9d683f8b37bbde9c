/*
 * Component for a clickable menu button. Its Button_Type chooses what a click does: call UiManager
 * actions, toggle the controller settings page, start a key rebind or confirm an overwrite. For
 * key binding, it records which binding slot it edits and which label shows the bound key.
 * OnPointerExit clears the rebinding state on the controller settings.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace IxvaVo
{
    [DisallowMultipleComponent]
    public class Menu_Ui_Button : MonoBehaviour, IPointerClickHandler
    {
        #region Fields
        public MenuButtonType Button_Type;
        public KeyBind_Ability_Category keyBind_Ability_Category;
        /// <summary>
        /// Index of the binding this button edits in the controller settings array for its
        /// category. It must match the button's position in that array.
        /// </summary>
        public int keyBind_Ability_Category_Array_Index = 0;

        public TMP_Text nameText;
        public TMP_Text popUpText;
        public TMP_Text binded_Key_Title_Text;

        #endregion

        #region ButtonClick Events

        /// <summary>
        /// Runs when the button is clicked. The switch chooses the action from Button_Type, and
        /// each case returns after its action.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            switch (Button_Type)
            {
                case MenuButtonType.Undefined:
                    Debug.Log(this.gameObject.name + "Doesnt have a type assigned");
                    return;
                case MenuButtonType.Escape_Menu:
                    UiManager._Script.OnEscape();
                    return;
                case MenuButtonType.Quit_Application:
                    UiManager._Script.Quit_Application();
                    return;
                case MenuButtonType.Opens_Settings_Content_Page:
                    UiManager._Script.Open_Settings_Menu();
                    return;
                case MenuButtonType.Opens_GameBook_Content_Page:
                    print("Clicked a button that Opens_GameBook_Content_Page");
                    return;
                case MenuButtonType.Opens_Settings_Ui_Controller_Content_Page:
                    print("Clicked a button that Opens_Settings_Ui_Controller_Content_Page");
                    // Toggles the controller settings scroll view on the settings panel held by
                    // UiManager.
                    UiManager._Script._Settings_Menu_Panel.thisGameSetting_Controller_Menu_Panel.onClick_Escape_Button();

                    return;
                case MenuButtonType.Opens_Settings_Ui_Audio_Content_Page:
                    print("Clicked a button that Opens_Settings_Ui_Audio_Content_Page");
                    return;
                case MenuButtonType.Opens_Settings_Ui_Graphic_Content_Page:
                    print("Clicked a button that Opens_Settings_Ui_Graphic_Content_Page");
                    return;
                case MenuButtonType.Opens_Settings_Ui_Advance_Content_Page:
                    print("Clicked a button that Opens_Settings_Ui_Advance_Content_Page");
                    return;
                case MenuButtonType.Opens_Settings_Ui_Custom_Content_Page:
                    print("Clicked a button that Opens_Settings_Ui_Custom_Content_Pag");
                    return;

                // Starts a rebind. The controller settings' Update starts checking held keys, with
                // this button as the one to change.
                case MenuButtonType.GameSetting_Controller_Menu_Panel_Key_Binding_Button:
                    popUpText.text = "Select the key you want to bind to this action";
                    UiManager._Script._Settings_Menu_Panel.thisGameSetting_Controller_Menu_Panel.isBindingKey = true;
                    UiManager._Script._Settings_Menu_Panel.thisGameSetting_Controller_Menu_Panel.current_Menu_Ui_Button = this;
                    return;
                case MenuButtonType.OverWrite_Keybind:
                    // Rebind_Key must run before OnPointerExit, because OnPointerExit sets
                    // current_Menu_Ui_Button to null and Rebind_Key reads it.
                    UiManager._Script._Settings_Menu_Panel.thisGameSetting_Controller_Menu_Panel.Rebind_Key();
                    UiManager._Script._Settings_Menu_Panel.thisGameSetting_Controller_Menu_Panel.current_Menu_Ui_Button.OnPointerExit(eventData);
                    UiManager._Script.PopUp_Windows.PopUp_Windows_Panel.SetActive(false);
                    return;
            }
        }

        /// <summary>
        /// Clears this button's prompt and stops any rebind on the controller settings. It is also
        /// called directly after an overwrite.
        /// </summary>
        public void OnPointerExit(PointerEventData eventData)
        {
            popUpText.text = "";

            UiManager._Script._Settings_Menu_Panel.thisGameSetting_Controller_Menu_Panel.isBindingKey = false;
            UiManager._Script._Settings_Menu_Panel.thisGameSetting_Controller_Menu_Panel.current_Menu_Ui_Button = null;

        }
        #endregion
    }
}
