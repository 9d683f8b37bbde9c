/*
 * Menu panels handle tab, escape, back and next clicks, plus mouse drags carrying event data.
 */
using UnityEngine.EventSystems;

namespace IxvaVo {
    public interface iMenu_Ui_Panel {
        void onClick_OpenTab();
        void onClick_Escape_Button();
        void onClick_Back_Button();
        void onClick_Next_Button();

        void onMouseDrag(BaseEventData data);
    }
}
