/*
 * Actions a menu button can trigger, from opening settings subpages to overwriting a keybind or
 * quitting; Undefined is 0, so an unset button reads as Undefined.
 */
namespace IxvaVo {
    public enum MenuButtonType {
        Undefined,
        Escape_Menu,
        Quit_Application,
        Opens_Settings_Content_Page,
        Opens_GameBook_Content_Page,
        Opens_Settings_Ui_Controller_Content_Page,
        Opens_Settings_Ui_Audio_Content_Page,
        Opens_Settings_Ui_Graphic_Content_Page,
        Opens_Settings_Ui_Advance_Content_Page,
        Opens_Settings_Ui_Custom_Content_Page,
        GameSetting_Controller_Menu_Panel_Key_Binding_Button,
        OverWrite_Keybind
    }
}
