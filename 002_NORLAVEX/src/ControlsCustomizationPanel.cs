/*
 * Fills a TextMeshPro dropdown from the inspector-configured options and keeps the selected entry
 * in sync with ControlsCustomization.ControlType. Start builds the dropdown entries and a parallel
 * list of control types, so a dropdown index maps straight to a list index. It then shows the
 * stored type and listens for changes, which OnDropdownValueChanged writes back; OnDestroy
 * detaches that listener.
 */
using NORLAVEX.Controls;
using JetBrains.Annotations;
using TMPro;
using UnityEngine;

namespace NORLAVEX
{
    public class ControlsCustomizationPanel : MonoBehaviour
    {
        [UsedImplicitly]
        [SerializeField]
        private TMP_Dropdown _dropdown;

        [UsedImplicitly]
        [SerializeField]
        private Option[] _options;

        /// <summary>
        /// Parallel to the dropdown entries: element i is the control type for entry i, and skipped
        /// options are absent from both.
        /// </summary>
        private System.Collections.Generic.List<ControlType> _controlTypeDropdownMapping;

        private void Start()
        {
            _dropdown.ClearOptions();
            var dropdownOptions = new System.Collections.Generic.List<TMP_Dropdown.OptionData>();
            _controlTypeDropdownMapping = new System.Collections.Generic.List<ControlType>();

            foreach (var option in _options)
            {
                if (option.EditorOnly && !Application.isEditor) continue;

                var dropdownOption = new TMP_Dropdown.OptionData(option.Label);
                dropdownOptions.Add(dropdownOption);
                _controlTypeDropdownMapping.Add(option.ControlType);
            }

            _dropdown.AddOptions(dropdownOptions);

            var currentOptionIndex = _controlTypeDropdownMapping.IndexOf(ControlsCustomization.ControlType);
            _dropdown.value = currentOptionIndex;

            // The listener is attached only after the initial value is set, so showing the stored
            // selection does not write it back to ControlsCustomization.
            _dropdown.onValueChanged.AddListener(OnDropdownValueChanged);
        }

        private void OnDestroy()
        {
            _dropdown.onValueChanged.RemoveListener(OnDropdownValueChanged);
        }

        private void OnDropdownValueChanged(int optionIndex)
        {
            ControlsCustomization.ControlType = _controlTypeDropdownMapping[optionIndex];
        }

        [System.Serializable]
        private class Option
        {
            [UsedImplicitlyAttribute]
            [SerializeField]
            private ControlType _controlType;

            [UsedImplicitlyAttribute]
            [SerializeField]
            private string _label;

            [UsedImplicitlyAttribute]
            [SerializeField]
            private bool _editorOnly;

            public ControlType ControlType => _controlType;
            public string Label => _label;
            public bool EditorOnly => _editorOnly;
        }
    }
}
