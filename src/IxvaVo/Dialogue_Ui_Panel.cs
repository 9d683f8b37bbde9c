/*
 * Holds the dialogue panel and the Text that dialogue is written into. Opening the tab shows the
 * panel and picks up its Text child, Escape hides it, and dragging moves it with the pointer.
 * Text_AutoTyper reads dialogueText through the UiManager to swap colour tags.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


namespace IxvaVo
{
    [System.Serializable]

    public struct Dialogue_Ui_Panel : iMenu_Ui_Panel
    {
        public GameObject DialoguePanel;
        public Text dialogueText;

        public void onClick_Back_Button()
        {

        }
        public void onClick_Escape_Button()
        {
            if (DialoguePanel.activeInHierarchy) { DialoguePanel.SetActive(false); }
        }
        public void onClick_Next_Button()
        {

        }

        /// <summary>
        /// Only acts when the panel is hidden. dialogueText is looked up again each time the panel
        /// opens, and it takes the first Text found among the panel's children.
        /// </summary>
        public void onClick_OpenTab()
        {
            if (!DialoguePanel.activeInHierarchy) 
            {
                DialoguePanel.SetActive(true);
                dialogueText = DialoguePanel.GetComponentInChildren<Text>();
            }
        }
        /// <summary>
        /// Screen pointer position is changed to a canvas-local point, then back to world space, so
        /// the panel's pivot follows the pointer.
        /// </summary>
        public void onMouseDrag(BaseEventData data)
        {
            PointerEventData pointer_data = (PointerEventData)data;
            Vector2 position;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(UiManager._Script.canvas.transform as RectTransform,
                pointer_data.position, UiManager._Script.canvas.worldCamera, out position);
            DialoguePanel.transform.position = UiManager._Script.canvas.transform.TransformPoint(position);
        }
    }
}
