// Stand-in for Unity UI Dropdown, InputField and ScrollRect: they hold their values; the dropdown
// shows the chosen option's text in its caption.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        [System.Serializable]
        public class OptionData
        {
            public string text;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }

        public Text captionText;
        public List<OptionData> options = new List<OptionData>();
        [SerializeField] int m_Value;

        /// <summary>Clamped to the option indices; the caption shows the chosen option.</summary>
        public int value
        {
            get => m_Value;
            set
            {
                m_Value = Mathf.Clamp(value, 0, Mathf.Max(0, options.Count - 1));
                RefreshShownValue();
            }
        }

        public void AddOptions(List<string> options)
        {
            foreach (string o in options) this.options.Add(new OptionData(o));
            RefreshShownValue();
        }

        public void RefreshShownValue()
        {
            if (captionText != null)
                captionText.text = m_Value < options.Count ? options[m_Value].text : "";
        }

        protected override void Start()
        {
            base.Start();
            RefreshShownValue();
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] string m_Text = "";

        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        [SerializeField] float m_VerticalNormalizedPosition = 1f;

        /// <summary>0 is the bottom, 1 the top.</summary>
        public float verticalNormalizedPosition
        {
            get => m_VerticalNormalizedPosition;
            set => m_VerticalNormalizedPosition = Mathf.Clamp(value, 0f, 1f);
        }
    }
}
