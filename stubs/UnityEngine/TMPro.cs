// Stand-in for the game engine's text package (TMPro): text, input field and dropdown as state holders with their events.
using System;
using System.Collections.Generic;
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

    public class TMP_InputField : Selectable, ISelectHandler, IDeselectHandler
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class SelectionEvent : UnityEvent<string> { }
        public SelectionEvent onSelect = new SelectionEvent(), onDeselect = new SelectionEvent();
        public void OnSelect(BaseEventData eventData) => onSelect.Invoke(m_Text);
        public void OnDeselect(BaseEventData eventData) => onDeselect.Invoke(m_Text);
        [SerializeField] string m_Text = "";
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public SubmitEvent onEndEdit { get => m_OnEndEdit; set => m_OnEndEdit = value; }
        public string text
        {
            get => m_Text;
            set { value ??= ""; if (m_Text == value) return; m_Text = value; m_OnValueChanged.Invoke(value); }
        }
    }

    public class TMP_Dropdown : Selectable
    {
        [Serializable] public class OptionData { public string text; public OptionData() { } public OptionData(string text) { this.text = text; } }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] DropdownEvent m_OnValueChanged = new DropdownEvent();
        [SerializeField] int m_Value;
        public List<OptionData> options { get => m_Options; set => m_Options = value; }
        public DropdownEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public int value
        {
            get => m_Value;
            set { if (m_Options.Count == 0) return; value = Mathf.Clamp(value, 0, m_Options.Count - 1); if (m_Value == value) return; m_Value = value; m_OnValueChanged.Invoke(value); }
        }
    }
}
