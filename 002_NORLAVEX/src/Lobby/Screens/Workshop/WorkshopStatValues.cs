using System.Collections.Generic;
using System.Linq;
using Design.Model.Entity;
using Design.Model.Entity.Modifiers;
using Design.Model.Enums;
using NORLAVEX.Attributes;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Services;
using UnityEngine;

namespace NORLAVEX.Lobby.Screens.Workshop
{
    /// <summary>
    /// A stat as the workshop shows it: the attribute that an upgrade's first modifier changes, as a
    /// whole percent gained over the bare character for relative upgrades (armor counted as one plus
    /// its first value), else as the plain value.
    /// </summary>
    public static class WorkshopStatValues
    {
        /// <summary>
        /// The weapon the stats are computed with: EmptyWeapon, else the first weapon.
        /// </summary>
        public static WeaponInfo GetWeaponInfo(IDesignSnapshot designSnapshot)
        {
            var weapon = designSnapshot.Weapons.FirstOrDefault(w => w.DesignName == "EmptyWeapon") ?? designSnapshot.Weapons.First();
            return new WeaponInfo(weapon.Id);
        }

        /// <summary>
        /// The character with no upgrades, outfits or boosters.
        /// </summary>
        public static LobbyAttributesModel GetBaseAttributes(WeaponInfo weaponInfo)
        {
            return LobbyAttributesCalculator.GetAttributes(new List<CharacterUpgrade>(), new List<IOutfitModel>(), new List<Booster>(), weaponInfo);
        }

        public static string GetSuffix(Upgrade upgrade)
        {
            return upgrade.UiFormatRelative ? "%" : string.Empty;
        }

        public static float GetValue(Upgrade upgrade, LobbyAttributesModel baseAttributes, LobbyAttributesModel attributes)
        {
            var modifier = new UpgradeModel(upgrade).Modifiers?.FirstOrDefault();
            var relative = upgrade.UiFormatRelative;
            float value;
            float baseValue;
            var characterModifier = modifier as CharacterModifier;
            var weaponModifier = modifier as WeaponModifier;
            if (characterModifier != null && relative && characterModifier.Type == CharacterAttributeType.Armor)
            {
                value = attributes.Armor.First().Value + 1;
                baseValue = baseAttributes.Armor.First().Value + 1;
            }
            else if (characterModifier != null)
            {
                value = Get(attributes.UnitAttributes, characterModifier.Type, relative);
                baseValue = Get(baseAttributes.UnitAttributes, characterModifier.Type, relative);
            }
            else if (weaponModifier != null)
            {
                value = Get(attributes.WeaponAttributes, weaponModifier.Type, relative);
                baseValue = Get(baseAttributes.WeaponAttributes, weaponModifier.Type, relative);
            }
            else
            {
                return 0f;
            }

            if (!relative)
            {
                return value;
            }

            value = Mathf.Abs(value) < 0.001f ? 1f : value;
            baseValue = Mathf.Abs(baseValue) < 0.001f ? 1f : baseValue;
            return Mathf.RoundToInt(value / baseValue * 100) - 100;
        }

        /// <summary>
        /// A missing attribute counts as 1 (the neutral factor) in a ratio and as 0 in a plain value.
        /// </summary>
        private static float Get<T>(Dictionary<T, float> attributes, T type, bool relative)
        {
            float value;
            return attributes.TryGetValue(type, out value) ? value : relative ? 1f : 0f;
        }
    }
}
