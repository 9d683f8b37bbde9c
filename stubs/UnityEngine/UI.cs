// Stand-in for the game engine's UI package (UnityEngine.UI): graphics and controls as state holders with their events.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform)), RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public Color color { get => m_Color; set => m_Color = value; }
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => transform as RectTransform;
        public CanvasRenderer canvasRenderer
        {
            get { CanvasRenderer r = GetComponent<CanvasRenderer>(); return r != null ? r : gameObject.AddComponent<CanvasRenderer>(); }
        }
        /// <summary>
        /// ignoreTimeScale is dropped here, so the fade just does what CanvasRenderer.Fade does;
        /// Unity's Graphic.CrossFadeAlpha honours it and can fade in unscaled time.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.Fade(alpha, duration);
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }

        public bool IsInteractable()
        {
            if (!m_Interactable) return false;
            // Every ancestor's CanvasGroup is checked here; Unity's Selectable stops climbing at a
            // group that has ignoreParentGroups set, which this stub never looks at.
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g != null && g.enabled && !g.interactable) return false;
            }
            return true;
        }

        internal bool CanPress => isActiveAndEnabled && IsInteractable();
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

        // Host/tests: a press; onClick runs only when the button is active, enabled and interactable.
        public bool Click()
        {
            if (!CanPress) return false;
            m_OnClick.Invoke();
            return true;
        }

        public void OnPointerClick(PointerEventData eventData) => Click();
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] ToggleEvent m_OnValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn = true;
        public ToggleEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public bool isOn
        {
            get => m_IsOn;
            set { if (m_IsOn == value) return; m_IsOn = value; m_OnValueChanged.Invoke(value); }
        }

        public bool Click()
        {
            if (!CanPress) return false;
            isOn = !isOn;
            return true;
        }

        public void OnPointerClick(PointerEventData eventData) => Click();
    }

    // What both input fields (this package's and TMPro's) hold: the typed text.
    public abstract class TextInputField : Selectable
    {
        [SerializeField] string m_Text = "";
        public string text { get => m_Text; set { m_Text = value ?? ""; ForceLabelUpdate(); } }
        public virtual void ForceLabelUpdate() { }
    }

    public class InputField : TextInputField
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public ContentType contentType { get; set; }
        // What the label shows: the text, masked for Password. As in the engine, setting the text or ForceLabelUpdate
        // refreshes it; a new contentType alone does not.
        public string label { get; private set; } = "";
        public override void ForceLabelUpdate() => label = contentType == ContentType.Password ? new string('*', text.Length) : text;
    }

    // What both dropdowns (this package's and TMPro's) hold: the options and the chosen one.
    public abstract class OptionsDropdown : Selectable
    {
        [Serializable] public class OptionData { public string text; public OptionData() { } public OptionData(string text) { this.text = text; } }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] DropdownEvent m_OnValueChanged = new DropdownEvent();
        [SerializeField] int m_Value;
        public List<OptionData> options { get => m_Options; set => m_Options = value; }
        public DropdownEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public void ClearOptions() { m_Options.Clear(); m_Value = 0; }
        public int value
        {
            get => m_Value;
            set { if (m_Options.Count == 0) return; value = Mathf.Clamp(value, 0, m_Options.Count - 1); if (m_Value == value) return; m_Value = value; m_OnValueChanged.Invoke(value); }
        }
    }

    public class Dropdown : OptionsDropdown { }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();
        [SerializeField] float m_MaxValue = 1f, m_Value;
        public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public RectTransform fillRect { get; set; }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value); } }
        public float value { get => m_Value; set => Set(value); }

        void Set(float v)
        {
            // The lower bound is always 0 here; Unity's Slider clamps to minValue..maxValue and
            // rounds when wholeNumbers is set, and this stub has neither.
            v = Mathf.Clamp(v, 0, m_MaxValue);
            if (m_Value == v) return;
            m_Value = v;
            m_OnValueChanged.Invoke(v);
        }
    }

    public class CanvasScaler : UIBehaviour { }
}
