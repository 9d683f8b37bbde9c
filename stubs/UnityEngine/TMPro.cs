// Stand-in for the game engine's text package (TMPro): text, input field and dropdown as state holders with their events.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] string m_text = "";
        public string text { get => m_text; set => m_text = value ?? ""; }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : TextInputField, ISelectHandler, IDeselectHandler
    {
        [Serializable] public class SelectionEvent : UnityEvent<string> { }
        public SelectionEvent onSelect = new SelectionEvent(), onDeselect = new SelectionEvent();
        public void OnSelect(BaseEventData eventData) => onSelect.Invoke(text);
        public void OnDeselect(BaseEventData eventData) => onDeselect.Invoke(text);
    }

    public class TMP_Dropdown : OptionsDropdown { }
}
