/*
 * Shows which stats an outfit level affects and what each would be. Init rebuilds the stat items
 * from a list of upgrade influences. SetStatsValue then computes attributes with no upgrades, no
 * boosters and a single worn copy of the given outfit, so each value reflects that outfit alone on
 * top of the base attributes. Init has to run first, or SetStatsValue has no items to fill.
 */
using System.Collections.Generic;
using Design.Model.Entity;
using JetBrains.Annotations;
using NORLAVEX.DesignModel;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Lobby.Screens.Workshop;
using NORLAVEX.Services;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Character.Outfit
{
    /// <summary>
    /// The stats an outfit level raises, one stat item per upgrade influence, valued as the character
    /// would be with only that outfit worn.
    /// </summary>
    public class OutfitStats : MonoBehaviour
    {
        [Inject, UsedImplicitly] private readonly IUiFactory _uiFactory;
        [Inject, UsedImplicitly] private readonly IIconFactory _iconFactory;
        [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;

        private readonly List<WorkshopStatItem> _items = new List<WorkshopStatItem>();

        public void Init(List<UpgradeInfluence> upgradeInfluences)
        {
            // Items from an earlier Init are destroyed so repeated calls do not stack rows.
            foreach (var item in _items)
            {
                Destroy(item.gameObject);
            }

            _items.Clear();
            foreach (var influence in upgradeInfluences)
            {
                // Influences without an upgrade get no row; indices stay contiguous because they
                // come from _items.Count, not the loop position.
                if (influence.Upgrade == null)
                {
                    continue;
                }

                var item = _uiFactory.CreateOutfitStatItem();
                item.transform.SetParent(transform, false);
                item.Init(_items.Count, new UpgradeModel(influence.Upgrade), _iconFactory);
                _items.Add(item);
            }
        }

        public void SetStatsValue(IOutfitModel outfit)
        {
            var weaponInfo = WorkshopStatValues.GetWeaponInfo(_designSnapshot);
            var baseAttributes = WorkshopStatValues.GetBaseAttributes(weaponInfo);
            // A fresh OutfitModel is built from the outfit's id, level and set id, so the
            // calculator sees only this outfit and nothing from the profile.
            var worn = new List<IOutfitModel> {new OutfitModel(outfit.Id, outfit.Level, outfit.SetId, true)};
            var attributes = LobbyAttributesCalculator.GetAttributes(new List<CharacterUpgrade>(), worn, new List<Booster>(), weaponInfo);
            foreach (var item in _items)
            {
                var upgrade = item.Model.Upgrade;
                item.SetValue(WorkshopStatValues.GetValue(upgrade, baseAttributes, attributes), WorkshopStatValues.GetSuffix(upgrade));
            }
        }
    }
}
