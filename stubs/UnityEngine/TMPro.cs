// Stand-in for TMPro (TextMeshPro package): TMP_Text / TextMeshProUGUI hold their text and colour,
// TMP_InputField and TMP_Dropdown hold their value and fire onValueChanged when it changes. Rendering is inert.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = string.Empty;
        [SerializeField] protected float m_fontSize = 36f;

        public virtual string text
        {
            get { return m_text; }
            set
            {
                if (m_text == value)
                    return;
                m_text = value;
                SetVerticesDirty();
            }
        }

        public float alpha
        {
            get { return color.a; }
            set
            {
                var c = color;
                c.a = value;
                color = c;
            }
        }

        /// <summary>
        /// A plain stored value in this stub: assigning it changes nothing else, whereas in
        /// TextMeshPro it replaces the material the text is rendered with.
        /// </summary>
        [field: SerializeField]
        public virtual Material fontSharedMaterial { get; set; }

        // No font metrics here: an estimate of half an em per character.
        public float preferredWidth => string.IsNullOrEmpty(m_text) ? 0f : m_text.Length * m_fontSize * 0.5f;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField] protected string m_Text = string.Empty;

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        public string text
        {
            get { return m_Text; }
            // Unlike TextMeshPro's TMP_InputField, this setter applies no character limit or
            // content validation before storing the text and firing onValueChanged.
            set
            {
                value = value ?? string.Empty;
                if (m_Text == value)
                    return;
                m_Text = value;
                onValueChanged.Invoke(m_Text);
            }
        }
    }

    public class TMP_Dropdown : Selectable
    {
        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        public class OptionData
        {
            public OptionData(string text)
            {
                this.text = text;
            }

            public string text { get; set; }
        }

        [SerializeField] private int m_Value;

        public List<OptionData> options { get; set; } = new List<OptionData>();

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        // Clamped to the option indices; ignored when unchanged or when there are no options.
        public int value
        {
            get { return m_Value; }
            set
            {
                if (value == m_Value || options.Count == 0)
                    return;
                m_Value = Mathf.Clamp(value, 0, options.Count - 1);
                onValueChanged.Invoke(m_Value);
            }
        }

        public void AddOptions(List<OptionData> options)
        {
            this.options.AddRange(options);
        }

        public void ClearOptions()
        {
            options.Clear();
            m_Value = 0;
        }
    }
}
