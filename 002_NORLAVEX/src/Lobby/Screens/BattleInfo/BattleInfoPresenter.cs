/*
 * Fills three lists from the design snapshot at start and routes their item clicks. Weapons and
 * kits go to ShowInfo, which writes the localized name, the description and a newline-joined list
 * of attribute lines into the info panel. Accessories are handed to a separate presenter. Kits are
 * wrapped in KitModel with their kind so a single list can hold both medical and steam kits.
 * Attribute lines come from the weapon's attributes or from KitAttributes, followed by the
 * Modifiers lines. Click handlers are attached in OnStart and detached in OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Design.Model.Base;
using Design.Model.Entity;
using Design.Model.Entity.Modifiers;
using Design.Model.Enums;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Screens.BattleInfo.Accessories;
using NORLAVEX.Lobby.Screens.BattleInfo.Kits;
using NORLAVEX.Lobby.Screens.BattleInfo.Weapons;
using SmartLocalization;
using TMPro;
using Torderia.Messaging.Protocol.Dto.Enums;
using Zenject;

namespace NORLAVEX.Lobby.Screens.BattleInfo
{
    /// <summary>
    /// The battle info screen, opened from the lobby's battle info button: the weapons, the kits
    /// (medical, then steam) and the accessories of the design data. A weapon or kit picked in its
    /// list shows its name, description and attributes in the info panel; a picked accessory is
    /// shown by the accessory presenter.
    /// </summary>
    public sealed class BattleInfoPresenter : WindowPresenter
    {
        [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;

        private WeaponsList _weaponsList;
        private KitsList _kitsList;
        private AccessoriesList _accessoriesList;
        private AccessoryPresenter _accessoryPresenter;
        private TextMeshProUGUI _name;
        private TextMeshProUGUI _description;
        private TextMeshProUGUI _attributes;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("Weapons", out _weaponsList);
            BindComponent("Kits", out _kitsList);
            BindComponent("Accessories", out _accessoriesList);
            BindComponent("AccessoryPresenter", out _accessoryPresenter);
            BindComponent("Info/Name", out _name);
            BindComponent("Info/Description", out _description);
            BindComponent("Info/Attributes", out _attributes);
        }

        protected override void OnStart()
        {
            base.OnStart();
            _weaponsList.OnItemClick += OnWeaponClick;
            _kitsList.OnItemClick += OnKitClick;
            _accessoriesList.OnItemClick += OnAccessoryClick;
            _weaponsList.Init(_designSnapshot.Weapons);
            // Medical kits come first, then steam kits; ToList materializes the combined sequence
            // before it is given to the list.
            _kitsList.Init(_designSnapshot.MedicalKits.Select(k => new KitModel(k, KitType.Medical))
                .Concat(_designSnapshot.SteamKits.Select(k => new KitModel(k, KitType.Steam))).ToList());
            _accessoriesList.Init(_designSnapshot.AccessoryObjects);
        }

        protected override void OnDestroy()
        {
            _weaponsList.OnItemClick -= OnWeaponClick;
            _kitsList.OnItemClick -= OnKitClick;
            _accessoriesList.OnItemClick -= OnAccessoryClick;
            base.OnDestroy();
        }

        private void OnWeaponClick(int index, Weapon weapon)
        {
            // Each weapon attribute becomes a "Type: Value" line, followed by one line per
            // modifier.
            ShowInfo(weapon, weapon.Attributes.Select(a => a.Type + ": " + a.Value).Concat(Modifiers(weapon.Modifiers)));
        }

        private void OnKitClick(int index, KitModel model)
        {
            // Kit is held as a LocalizedEntity, so the cast picks the branch; any kit that is not
            // a MedicalKit takes the steam branch below.
            var medical = model.Kit as MedicalKit;
            var steam = model.Kit as SteamKit;
            ShowInfo(model.Kit, medical != null
                ? KitAttributes(medical.ActivationTime, medical.DurationTime, medical.HealthModifierAbsolute, medical.RegenPerTickAbsolute)
                    .Concat(Modifiers(medical.Modifiers))
                : KitAttributes(steam.ActivationTime, steam.DurationTime, steam.HealthModifierAbsolute, steam.RegenPerTickAbsolute)
                    .Concat(Modifiers(steam.Modifiers)));
        }

        private void OnAccessoryClick(int index, AccessoryObject accessory)
        {
            // Accessories never touch the name, description or attribute texts of the info panel.
            _accessoryPresenter.ApplyModel(accessory);
        }

        private void ShowInfo(LocalizedEntity entity, IEnumerable<string> attributes)
        {
            // The name uses the entity's default localization field, and the description uses its
            // Description field.
            _name.text = LanguageManager.Instance.GetTextValue(entity.GetLocalizationField());
            _description.text = LanguageManager.Instance.GetTextValue(entity.GetLocalizationField(LocalizationField.Description));
            // Lines are joined with "\n"; an entity with no attributes or modifiers leaves the
            // text empty.
            _attributes.text = string.Join("\n", attributes);
        }

        /// <summary>
        /// The kit's effect: times in seconds, health added at once and per tick; the ones a kit
        /// doesn't have (zero) are left out.
        /// </summary>
        private static IEnumerable<string> KitAttributes(TimeSpan activation, TimeSpan duration, float health, float regenPerTick)
        {
            // All four values are widened to double so one dictionary can hold both the TimeSpan
            // seconds and the float amounts.
            var attributes = new Dictionary<string, double>
            {
                {"ActivationTime", activation.TotalSeconds},
                {"DurationTime", duration.TotalSeconds},
                {"Health", health},
                {"RegenPerTick", regenPerTick}
            };
            // Example: activation 2 s, duration 0, health 50 and regen 0 yield "ActivationTime: 2"
            // and "Health: 50". The sequence is lazy and is evaluated when ShowInfo joins it.
            return attributes.Where(a => a.Value != 0).Select(a => a.Key + ": " + a.Value);
        }

        /// <summary>
        /// What the modifiers change, a relative change in percent: "MoveSpeed: +25%".
        /// </summary>
        private static IEnumerable<string> Modifiers(List<Modifier> modifiers)
        {
            // A relative 0.25 prints "+25%", an absolute -3 prints "-3" (its sign comes from the
            // number), and zero gets a "+".
            return modifiers.Select(m => m.TypeString + ": " + (m.Value >= 0 ? "+" : string.Empty) + (m.Relative ? m.Value * 100 + "%" : m.Value.ToString()));
        }
    }
}
