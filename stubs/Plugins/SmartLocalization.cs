// Stand-in for SmartLocalization (Unity asset, as extended by the game): a LanguageManager that
// parses the .resx-style catalogue text (<root><data name="key"><value>text</value></data></root>)
// and looks keys up, and the LocalizedText / LocalizedTextMeshPro components that show a key's text.
using System;
using System.Collections.Generic;
using System.Xml;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization
{
    public class LanguageManager : MonoBehaviour
    {
        private static LanguageManager _instance;

        private readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

        public static LanguageManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new GameObject("LanguageManager").AddComponent<LanguageManager>();
                return _instance;
            }
        }

        public event Action<LanguageManager> OnChangeLanguage;

        public static void SetDontDestroyOnLoad()
        {
            DontDestroyOnLoad(Instance.gameObject);
        }

        /// <summary>
        /// Adds every data entry of the catalogue; a key already present takes the new text.
        /// </summary>
        public void AppendLanguageWithTextData(string textData)
        {
            var document = new XmlDocument();
            document.LoadXml(textData);
            foreach (XmlElement data in document.DocumentElement.GetElementsByTagName("data"))
            {
                var key = data.GetAttribute("name");
                var value = data["value"];
                if (key.Length > 0 && value != null)
                    _texts[key] = value.InnerText;
            }
        }

        /// <summary>
        /// There is one catalogue, so this only tells the listeners.
        /// </summary>
        public void ChangeLanguage(string languageCode)
        {
            OnChangeLanguage?.Invoke(this);
        }

        /// <summary>
        /// null for a missing (or null) key.
        /// </summary>
        public string GetTextValue(string key)
        {
            string text;
            return key != null && _texts.TryGetValue(key, out text) ? text : null;
        }

        /// <summary>
        /// The key's text (the key itself when missing), formatted with the arguments if any.
        /// </summary>
        internal static string Localize(string key, object[] args)
        {
            var text = Instance.GetTextValue(key) ?? key ?? string.Empty;
            return args != null && args.Length > 0 ? string.Format(text, args) : text;
        }
    }
}

namespace SmartLocalization.Scripts
{
    public interface ILocalizedText
    {
        void UpdateValue(string key, params object[] args);

        void UpdateArgs(params object[] args);
    }

    /// <summary>
    /// Shows its key's text, formatted with its arguments, on the text component of its object.
    /// </summary>
    public abstract class LocalizedTextBase : MonoBehaviour, ILocalizedText
    {
        [SerializeField] private string _key;
        private object[] _args;

        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public void UpdateValue()
        {
            UpdateValue(_key);
        }

        public void UpdateValue(string key, params object[] args)
        {
            _key = key;
            _args = args;
            Refresh();
        }

        public void UpdateArgs(params object[] args)
        {
            _args = args;
            Refresh();
        }

        protected abstract void Show(string text);

        private void Start()
        {
            if (!string.IsNullOrEmpty(_key))
                Refresh();
        }

        private void Refresh()
        {
            Show(LanguageManager.Localize(_key, _args));
        }
    }

    /// <summary>
    /// Shows its key's text on the uGUI Text of its object.
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class LocalizedText : LocalizedTextBase
    {
        public Text Text => GetComponent<Text>();

        protected override void Show(string text)
        {
            Text.text = text;
        }
    }
}

namespace SmartLocalization.Scripts.uGUI
{
    /// <summary>
    /// Shows its key's text on the TextMeshPro text of its object.
    /// </summary>
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class LocalizedTextMeshPro : LocalizedTextBase
    {
        public TextMeshProUGUI Text => GetComponent<TextMeshProUGUI>();

        protected override void Show(string text)
        {
            Text.text = text;
        }
    }
}
