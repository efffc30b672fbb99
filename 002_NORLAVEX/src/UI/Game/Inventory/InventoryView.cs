/*
 * Renders the battle inventory as text lines, rebuilt every frame while the panel is open.
 * ApplyInventory supplies the data. Start hides the content and hooks the toggle button, and
 * OnDestroy unhooks it and disposes Opened. Names go through localization, with design lookups for
 * accessories and materials.
 */
using System.Linq;
using Design.Model.Enums;
using JetBrains.Annotations;
using NORLAVEX.Battle.Inventory;
using NORLAVEX.DesignModel;
using SmartLocalization;
using TMPro;
using UniRx;
using UnityEngine;
using Zenject;

namespace NORLAVEX.UI.Game.Inventory
{
    /// <summary>
    /// The battle inventory panel; its button toggles the panel, and Opened tells whether it is
    /// shown. The open panel lists what the unit carries: its weapons, rounds, kits, accessories
    /// and materials, and its backpack with how many of its slots the materials fill.
    /// </summary>
    public class InventoryView : MonoBehaviour
    {
        [SerializeField, UsedImplicitly]
        private InventoryButton _inventoryButton;

        [SerializeField, UsedImplicitly]
        private GameObject _content;

        [SerializeField, UsedImplicitly]
        private TMP_Text _weapons;

        [SerializeField, UsedImplicitly]
        private TMP_Text _ammo;

        [SerializeField, UsedImplicitly]
        private TMP_Text _kits;

        [SerializeField, UsedImplicitly]
        private TMP_Text _accessories;

        [SerializeField, UsedImplicitly]
        private TMP_Text _resources;

        [SerializeField, UsedImplicitly]
        private TMP_Text _backpack;

        [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;

        /// <summary>
        /// Opened starts false, matching the content hidden in Start; the click handler flips this
        /// value and the content together.
        /// </summary>
        private readonly ReactiveProperty<bool> _opened = new ReactiveProperty<bool>(false);
        private IInventory _inventory;

        public IReadOnlyReactiveProperty<bool> Opened => _opened;

        public void ApplyInventory(IInventory inventory)
        {
            _inventory = inventory;
        }

        [UsedImplicitly]
        private void Start()
        {
            _content.SetActive(false);
            _inventoryButton.OpenButton.onClick.AddListener(OnOpenButtonClick);
        }

        [UsedImplicitly]
        private void Update()
        {
            // Nothing is rebuilt while the panel is closed or before ApplyInventory, so a closed
            // panel does no string work per frame.
            if (!_opened.Value || _inventory == null)
            {
                return;
            }

            // Only weapon slots 0 and 1 are read, and empty slots are skipped, so a single weapon
            // gives one name with no separator.
            _weapons.text = string.Join(", ", new[] {_inventory.GetWeapon(0), _inventory.GetWeapon(1)}.Where(weapon => weapon != null)
                .Select(weapon => Localize(weapon.WeaponModel.NameLocalizationKey)));
            // Ammo types with a count of zero are left out, and each entry is name then count. For
            // example, types holding 30 and 0 rounds give one entry.
            _ammo.text = string.Join(", ", _inventory.AmmoSlots.Values.Where(slot => slot.Count.Value > 0)
                .Select(slot => Localize(slot.Ammo.Model.GetLocalizationField(LocalizationField.Name)) + " " + slot.Count.Value));
            _kits.text = string.Join(", ", _inventory.MedicalKitsSlot.Items.Concat(_inventory.SteamKitsSlot.Items).Select(kit => Localize(kit.NameLocalizationKey)));
            // An accessory or material with no design entry yields a null key, which Localize
            // turns into an empty name rather than failing.
            _accessories.text = string.Join(", ", _inventory.Accessories.Items
                .Select(accessory => Localize(_designSnapshot.AccessoryObjects.Find(a => a.Id == accessory.DesignId)?.GetLocalizationField(LocalizationField.Name))));
            _resources.text = string.Join(", ", _inventory.Resources
                .Select(resource => Localize(_designSnapshot.Materials.Find(m => m.Id == resource.DesignId)?.GetLocalizationField(LocalizationField.Name))));
            var backpack = _inventory.Backpack.Value;
            // With no backpack the line is empty. Otherwise it shows carried materials against
            // backpack slots; for example, 3 materials in a 5-slot backpack show the name and then
            // 3/5.
            _backpack.text = backpack == null ? string.Empty
                : Localize(backpack.Model.GetLocalizationField(LocalizationField.Name)) + " " + _inventory.Resources.Count + "/" + backpack.Slots;
        }

        [UsedImplicitly]
        private void OnDestroy()
        {
            _inventoryButton.OpenButton.onClick.RemoveListener(OnOpenButtonClick);
            _opened.Dispose();
        }

        private static string Localize(string key)
        {
            // A null key gives an empty string and skips the language lookup.
            return key == null ? string.Empty : LanguageManager.Instance.GetTextValue(key);
        }

        private void OnOpenButtonClick()
        {
            _opened.Value = !_opened.Value;
            _content.SetActive(_opened.Value);
        }
    }
}
