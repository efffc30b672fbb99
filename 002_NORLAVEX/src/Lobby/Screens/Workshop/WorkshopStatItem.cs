/*
 * Shows one upgrade row. Init stores the index and the model, sets the icon through the factory
 * and the localized name, and hides the change text; after that, SetValue and AddChanges write
 * formatted numbers and CancelChanges hides the change again. The click listener is added in Start
 * and removed in OnDestroy, and each click reports the stored index together with the model's
 * upgrade.
 */
using System;
using Design.Model.Entity;
using JetBrains.Annotations;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Profile;
using SmartLocalization.Scripts.uGUI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Lobby.Screens.Workshop
{
    /// <summary>
    /// One character stat: the upgrade's icon and name, its value, and the value a change would
    /// give. A click reports the item's index and upgrade.
    /// </summary>
    public class WorkshopStatItem : MonoBehaviour
    {
        [SerializeField, UsedImplicitly] private Image _icon;
        [SerializeField, UsedImplicitly] private LocalizedTextMeshPro _name;
        [SerializeField, UsedImplicitly] private TextMeshProUGUI _value;
        [SerializeField, UsedImplicitly] private TextMeshProUGUI _changes;
        [SerializeField, UsedImplicitly] private Button _button;

        /// <summary>
        /// This is the position given to Init, sent back unchanged with each click so that a
        /// listener can tell the rows apart.
        /// </summary>
        private int _index;

        public event Action<int, Upgrade> OnClickAction;

        public IUpgradeModel Model { get; private set; }

        public void Init(int index, IUpgradeModel model, IIconFactory iconFactory)
        {
            _index = index;
            Model = model;
            _icon.sprite = iconFactory.CreateIcon(IconType.Characteristics, model.Upgrade.AssetName);
            _name.UpdateValue(model.Upgrade.GetLocalizationField());
            // Calling Init again on the same row also hides any change text left over from earlier
            // use.
            CancelChanges();
        }

        public void SetValue(float value, string suffix = "")
        {
            _value.text = Format(value, suffix);
        }

        /// <summary>
        /// Shows the value after the change beside the current one.
        /// </summary>
        public void AddChanges(float value, string suffix = "")
        {
            _changes.text = Format(value, suffix);
            _changes.gameObject.SetActive(true);
        }

        public void CancelChanges()
        {
            _changes.gameObject.SetActive(false);
        }

        private void Start()
        {
            _button.onClick.AddListener(OnClick);
        }

        private void OnDestroy()
        {
            _button.onClick.RemoveListener(OnClick);
        }

        private void OnClick()
        {
            // Before Init, Model is null, so the click reports a null upgrade.
            OnClickAction?.Invoke(_index, Model?.Upgrade);
        }

        private static string Format(float value, string suffix)
        {
            // "0.##" keeps at most two decimals and drops trailing zeros: for example, 2.456 with
            // "%" gives "2.46%" and 3 gives "3". The decimal separator follows the current
            // culture.
            return $"{value:0.##}{suffix}";
        }
    }
}
