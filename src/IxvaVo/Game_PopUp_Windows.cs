/*
 * Holds the objects of the general pop-up window: the panel, a read-me prompt panel with its lines
 * of text, and a RectTransform. Other code fills the text lines and shows or hides the panel
 * directly. All the interface handlers here have empty bodies.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

namespace IxvaVo
{
    [System.Serializable]
    public struct Game_PopUp_Windows : iMenu_Ui_Panel
    {
        public GameObject PopUp_Windows_Panel;
        public GameObject ReadMe_Prompt_Panel;
         public TMP_Text[] ReadMe_Prompt_Panel_TextLines;
        public RectTransform rectTransform;



        /// <summary>
        /// Implemented explicitly, so these handlers can only be called through an iMenu_Ui_Panel
        /// reference, not on the struct directly.
        /// </summary>
        void iMenu_Ui_Panel.onClick_Back_Button()
        {

        }

        void iMenu_Ui_Panel.onClick_Escape_Button()
        {

        }

        void iMenu_Ui_Panel.onClick_Next_Button()
        {

        }

        void iMenu_Ui_Panel.onClick_OpenTab()
        {

        }

        void iMenu_Ui_Panel.onMouseDrag(BaseEventData data)
        {

        }

        public void Position_View_Window_Near_Mouse()
        {

        }
    }
}
