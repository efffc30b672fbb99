/*
 * Shows one stat item per manual upgrade and keeps their values current. At start it subscribes
 * UpdateStats to four signals and asks the character service for upgrades; the callback,
 * CreateItems, builds the items once and fills them. UpdateStats and AddBoosterChanges share one
 * pipeline: weapon info, then base attributes, then LobbyAttributesCalculator over the profile's
 * upgrades, its outfits and a booster list. UpdateStats writes the result as the value, while
 * AddBoosterChanges shows it as a pending change that CancelChanges clears. Items are indexed in
 * their creation order.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.DesignModel;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Boosters;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Screens.Workshop;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Services;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Character.Outfit
{
    /// <summary>
    /// The character's stats (one item per manual upgrade) with upgrades, worn outfits and equipped
    /// boosters, and the values a selected booster would give.
    /// </summary>
    public class CharacteristicsPresenter : ViewPresenter
    {
        [Inject, UsedImplicitly] private readonly IUiFactory _uiFactory;
        [Inject, UsedImplicitly] private readonly IIconFactory _iconFactory;
        [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private readonly ICharacterService _characterService;
        [Inject, UsedImplicitly] private readonly ILobbyProfileModel _lobbyProfileModel;
        [Inject, UsedImplicitly] private readonly IBoosterEquipment _boosterEquipment;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        private Transform _statsContainer;

        public List<WorkshopStatItem> OutfitCharacterStatsItems { get; } = new List<WorkshopStatItem>();

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("Stats", out _statsContainer);
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Signals may arrive before the upgrades callback; until CreateItems runs, the item
            // list is empty and UpdateStats changes nothing.
            _signalBus.Subscribe<OutfitDressedSignal>(UpdateStats);
            _signalBus.Subscribe<BoosterEquipSignal>(UpdateStats);
            _signalBus.Subscribe<BoosterDisrobeSignal>(UpdateStats);
            _signalBus.Subscribe<UpgradeCompleteSignal>(UpdateStats);
            _characterService.GetUpgrades(CreateItems, null);
        }

        protected override void OnDestroy()
        {
            // TryUnsubscribe does not throw when a handler is not subscribed.
            _signalBus.TryUnsubscribe<OutfitDressedSignal>(UpdateStats);
            _signalBus.TryUnsubscribe<BoosterEquipSignal>(UpdateStats);
            _signalBus.TryUnsubscribe<BoosterDisrobeSignal>(UpdateStats);
            _signalBus.TryUnsubscribe<UpgradeCompleteSignal>(UpdateStats);
            base.OnDestroy();
        }

        /// <summary>
        /// Shows the values with the booster equipped, in place of the one it would replace.
        /// </summary>
        public void AddBoosterChanges(Booster booster, Booster replacedBooster = null)
        {
            // EquippedBoosters builds a new list on each call, so the removal and addition here
            // never touch the equipment slots.
            var boosters = EquippedBoosters();
            if (replacedBooster != null)
            {
                // If the booster to replace is not in the list, nothing is removed and the new
                // booster is still added.
                boosters.Remove(replacedBooster);
            }

            boosters.Add(booster);
            var weaponInfo = WorkshopStatValues.GetWeaponInfo(_designSnapshot);
            var baseAttributes = WorkshopStatValues.GetBaseAttributes(weaponInfo);
            var attributes = LobbyAttributesCalculator.GetAttributes(_lobbyProfileModel.Upgrades, _lobbyProfileModel.Outfits, boosters, weaponInfo);
            foreach (var item in OutfitCharacterStatsItems)
            {
                var upgrade = item.Model.Upgrade;
                // AddChanges, not SetValue, is used here so the current values stay in place and
                // CancelChanges can revert the preview.
                item.AddChanges(WorkshopStatValues.GetValue(upgrade, baseAttributes, attributes), WorkshopStatValues.GetSuffix(upgrade));
            }
        }

        public void CancelChanges()
        {
            foreach (var item in OutfitCharacterStatsItems)
            {
                item.CancelChanges();
            }
        }

        private void CreateItems()
        {
            // The guard keeps a repeated upgrades callback from adding duplicate items; later
            // calls only refresh the values.
            if (OutfitCharacterStatsItems.Count == 0)
            {
                // Only upgrades flagged ManualUpgrade get a row.
                foreach (var upgrade in _characterService.Upgrades.Where(u => u.Upgrade.ManualUpgrade))
                {
                    var item = _uiFactory.CreateOutfitStatItem();
                    // Passing false keeps the item's local layout values instead of preserving its
                    // world position under the new parent.
                    item.transform.SetParent(_statsContainer, false);
                    // The count before the add gives indices 0, 1, 2 and so on in creation order.
                    item.Init(OutfitCharacterStatsItems.Count, upgrade, _iconFactory);
                    OutfitCharacterStatsItems.Add(item);
                }
            }

            UpdateStats();
        }

        public void UpdateStats()
        {
            var weaponInfo = WorkshopStatValues.GetWeaponInfo(_designSnapshot);
            var baseAttributes = WorkshopStatValues.GetBaseAttributes(weaponInfo);
            var attributes = LobbyAttributesCalculator.GetAttributes(_lobbyProfileModel.Upgrades, _lobbyProfileModel.Outfits, EquippedBoosters(), weaponInfo);
            foreach (var item in OutfitCharacterStatsItems)
            {
                var upgrade = item.Model.Upgrade;
                item.SetValue(WorkshopStatValues.GetValue(upgrade, baseAttributes, attributes), WorkshopStatValues.GetSuffix(upgrade));
            }
        }

        private List<Booster> EquippedBoosters()
        {
            // Empty slots are skipped, so the list holds only the boosters actually equipped.
            return _boosterEquipment.Slots.Where(s => !s.IsEmpty).Select(s => s.Booster.Value).ToList();
        }
    }
}
