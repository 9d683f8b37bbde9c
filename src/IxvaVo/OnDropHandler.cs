/*
 * Drop target that snaps a dragged Ui element onto its own position and prints the dropped
 * object's name.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace IxvaVo
{
    public class OnDropHandler : MonoBehaviour, IDropHandler
    {
        public void OnDrop(PointerEventData eventData)
        {
            print("OnDrop");
            if (eventData.pointerDrag != null)
            {
                // Copies anchoredPosition directly, so the two rects line up only when they share
                // the same parent and anchors.
                eventData.pointerDrag.GetComponent<RectTransform>().anchoredPosition = GetComponent<RectTransform>().anchoredPosition;
                print(eventData.pointerDrag.name);
            }
        }
    }
}
