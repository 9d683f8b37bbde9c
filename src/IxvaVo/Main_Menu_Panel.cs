/*
 * Main menu panel that the Escape handler toggles and the Back handler hides. It can be dragged
 * across the canvas with the pointer. The drag position is kept in a struct field but is reset on
 * every drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;


namespace IxvaVo
{
    [System.Serializable]

    public struct Main_Menu_Panel : iMenu_Ui_Panel
    {
        public GameObject MainMenuPanel;
        //Main Menu Items===========================================================================================================================

        Vector2 position;

        public void onClick_Back_Button()
        {
            if (MainMenuPanel.activeInHierarchy) { MainMenuPanel.SetActive(false); }
        }
        public void onClick_Escape_Button()
        {
            if (MainMenuPanel.activeInHierarchy) { MainMenuPanel.SetActive(false); return; }
            MainMenuPanel.SetActive(true);
        }
        public void onClick_Next_Button()
        {

        }
        public void onClick_OpenTab()
        {

        }

        /// <summary>
        /// Follows the pointer. The screen point becomes a canvas-local point through the canvas's
        /// world camera, then a world point, so the panel's pivot stays under the pointer.
        /// </summary>
        public void onMouseDrag(BaseEventData data)
        {
            PointerEventData  pointer_data  = (PointerEventData)data;
            // Clears the stored value before the conversion writes the new point into it.
            position = default(Vector2);

            RectTransformUtility.ScreenPointToLocalPointInRectangle(UiManager._Script.canvas.transform as RectTransform, pointer_data.position, UiManager._Script.canvas.worldCamera, out position);
            MainMenuPanel.transform.position = UiManager._Script.canvas.transform.TransformPoint(position);
        }

    }
}
