// Stand-in for Unity's UnityEngine.UI (Text, Image, Button, InputField, Slider, Dropdown, ScrollRect...): state only, nothing drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual Material material { get; set; }
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform { get { return transform as RectTransform ?? GetComponent<RectTransform>(); } }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Image : MaskableGraphic
    {
        float m_FillAmount = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    // Interactable only while its own flag is set and no CanvasGroup above it says otherwise.
    public class Selectable : UIBehaviour
    {
        Graphic m_TargetGraphic;
        public bool interactable { get; set; } = true;
        /// <summary>
        /// An unset target is fetched here from a Graphic on the same object on first read. In
        /// Unity the getter returns only the assigned field, which the editor fills from that
        /// component when the Selectable is reset.
        /// </summary>
        public Graphic targetGraphic { get { return m_TargetGraphic ?? (m_TargetGraphic = GetComponent<Graphic>()); } set { m_TargetGraphic = value; } }
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g != null && g.enabled) { if (!g.interactable) return false; if (g.ignoreParentGroups) break; }
            }
            return true;
        }
    }

    // A tap (OnPointerClick with the left button) invokes onClick when active and interactable.
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // A null eventData passes this check and counts as a left click here, whereas Unity's
            // Button reads eventData.button without a null check and throws.
            if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
            if (IsActive() && IsInteractable()) onClick.Invoke();
        }
    }

    // Setting text keeps it within characterLimit, shows it in textComponent and fires onValueChanged.
    public class InputField : Selectable
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        string m_Text = "";
        public int characterLimit { get; set; }
        public Text textComponent { get; set; }
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? "";
                // Truncation is the only change made to the value here; Unity's InputField also
                // runs its character validation and strips newlines from single-line fields.
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (v == m_Text) return;
                m_Text = v;
                if (textComponent != null) textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    // value is kept within [minValue, maxValue] (rounded if wholeNumbers); a change fires onValueChanged.
    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        float m_Min = 0f, m_Max = 1f, m_Value;
        bool m_Whole;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get { return m_Min; } set { m_Min = value; Set(m_Value, true); } }
        public float maxValue { get { return m_Max; } set { m_Max = value; Set(m_Value, true); } }
        public bool wholeNumbers { get { return m_Whole; } set { m_Whole = value; Set(m_Value, true); } }
        public float value { get { return m_Value; } set { Set(value, true); } }
        void Set(float input, bool send)
        {
            float v = Mathf.Clamp(input, Mathf.Min(m_Min, m_Max), Mathf.Max(m_Min, m_Max));
            if (m_Whole) v = Mathf.Round(v);
            if (v == m_Value) return;
            m_Value = v;
            if (send) onValueChanged.Invoke(v);
        }
    }

    // value is an index into options; a change fires onValueChanged; captionText shows the chosen option.
    public class Dropdown : Selectable
    {
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        [Serializable] public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
            public Sprite image { get; set; }
        }
        List<OptionData> m_Options = new List<OptionData>();
        int m_Value;
        public Text captionText { get; set; }
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public List<OptionData> options { get { return m_Options; } set { m_Options = value; RefreshShownValue(); } }
        public int value { get { return m_Value; } set { Set(value, true); } }
        void Set(int input, bool send)
        {
            if (input == m_Value || m_Options.Count == 0) return;
            m_Value = Mathf.Clamp(input, 0, m_Options.Count - 1);
            RefreshShownValue();
            if (send) onValueChanged.Invoke(m_Value);
        }
        public void RefreshShownValue()
        {
            if (captionText != null)
                captionText.text = m_Value >= 0 && m_Value < m_Options.Count ? (m_Options[m_Value].text ?? "") : "";
        }
        public void AddOptions(List<OptionData> options) { m_Options.AddRange(options); RefreshShownValue(); }
        public void AddOptions(List<string> options) { foreach (string s in options) m_Options.Add(new OptionData(s)); RefreshShownValue(); }
        public void ClearOptions() { m_Options.Clear(); m_Value = 0; RefreshShownValue(); }
    }

    // Holds its scroll position and velocity (nothing scrolls by itself).
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
        public Vector2 velocity { get; set; }
        public float horizontalNormalizedPosition { get; set; }
        public float verticalNormalizedPosition { get; set; }
        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; }
        }
    }

    public abstract class LayoutGroup : UIBehaviour { }

    public class GridLayoutGroup : LayoutGroup { }
}
