/*
 * Lets a Ui element be dragged with the mouse. While a drag is under way the element is partly
 * see-through and lets raycasts pass through to whatever is below it. Each event is also printed
 * to the console.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace IxvaVo
{
    public class ExampleEventSystem : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        RectTransform rectTransform;
        [SerializeField]
        CanvasGroup canvasGroup;
        [SerializeField]
        Canvas canvas;

        /// <summary>
        /// Both components are taken from this GameObject. The canvas is not looked up here and
        /// must be set in the Inspector before OnDrag runs.
        /// </summary>
        private void OnEnable()
        {
            canvasGroup = GetComponent<CanvasGroup>();
            rectTransform = GetComponent<RectTransform>();
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            print("OnBeginDrag");
            canvasGroup.alpha = 0.8f;
            // Turning off raycast blocking lets the pointer reach drop targets under the dragged
            // element, such as OnDropHandler, which then get OnDrop.
            canvasGroup.blocksRaycasts = false;
        }

        public void OnDrag(PointerEventData eventData)
        {
            print("OnDrag");
            // delta is in screen pixels. Dividing by the canvas scale factor gives canvas units.
            // For example, with scaleFactor 2, a 10-pixel move shifts anchoredPosition by 5.
            rectTransform.anchoredPosition += eventData.delta /canvas.scaleFactor;
        }


        public void OnEndDrag(PointerEventData eventData)
        {
            print("OnEndDrag");
            canvasGroup.alpha = 1f;
            canvasGroup.blocksRaycasts = true;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            print("OnPointerDown");
        }
    }
}
