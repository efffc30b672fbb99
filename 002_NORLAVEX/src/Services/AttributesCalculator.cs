/*
 * AttributesCalculator wraps one static AttributesBuilder that all callers share. Init must run
 * first, because Builder is null until then. UpdateData, or UpdateUnit, which feeds it, loads
 * upgrades, outfits, weapon, boosters and an optional kit into the builder. GetUnitAttributes and
 * GetWeaponAttributes then build fresh results from whatever inputs the latest update left. Since
 * the state is shared, updating for one unit replaces the inputs used for any other unit.
 */
using System;
using System.Collections.Generic;
using Design.Model;
using Design.Model.Enums;
using Design.Model.Unity.Api;
using Design.Model.Unity.Attributes;
using NORLAVEX.Attributes;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Unit.Attributes;
using NORLAVEX.Battle.Weapon.DTO;
using WeaponInfo = NORLAVEX.Attributes.WeaponInfo;
using NORLAVEX.Network.Domain;

namespace NORLAVEX.Services
{
    public static class AttributesCalculator
    {
        private static AttributesBuilder Builder { get; set; }

        public static void Init(DesignSnapshot designSnapshot)
        {
            Builder = new AttributesBuilder(designSnapshot);
        }

        public static void UpdateData(IEnumerable<UpgradeInfo> upgrades, IEnumerable<OutfitInfo> outfits,
            IEnumerable<IBooster> boosters, WeaponInfo activeWeapon, KitInfo activeKit)
        {
            // Reset runs before the With calls, so each update starts from the builder's reset
            // state rather than adding to the previous call's inputs.
            Builder
                .Reset()
                .WithUpgrades(upgrades)
                .WithOutfits(outfits)
                .WithWeapon(activeWeapon)
                .WithBoosters(boosters);

            // A null kit is valid: the builder keeps the four inputs above and no kit step is
            // applied.
            if (activeKit is null)
                return;

            switch (activeKit.Type)
            {
                case Torderia.Messaging.Protocol.Dto.Enums.KitType.Medical:
                    Builder.WithMedicalKit(activeKit);
                    break;
                
                case Torderia.Messaging.Protocol.Dto.Enums.KitType.Steam:
                    Builder.WithSteamKit(activeKit);
                    break;

                // Any kit type other than medical or steam throws, after the builder already
                // holds the other inputs.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static void UpdateUnit(IUnitController unit)
        {
            // Takes the WeaponInfo from the model of the unit's currently active weapon.
            UpdateUnit(unit, unit.GetActiveWeapon().WeaponModel.WeaponInfo);
        }
        
        /// <summary>
        /// This overload lets a caller compute attributes for a weapon other than the active one,
        /// while upgrades, outfits, boosters and kit still come from the unit.
        /// </summary>
        public static void UpdateUnit(IUnitController unit, WeaponInfo weaponInfo)
        {
            var boosters = unit.Inventory.Boosters;
            var activeKit = unit.Inventory.ActiveKit;

            UpdateData(unit.Model.Upgrades, unit.Model.Outfits, boosters, weaponInfo, activeKit);
        }

        public static UnitAttributes GetUnitAttributes()
        {
            // Each call returns a new object, so earlier results are not changed by later updates.
            var attributes = new UnitAttributes();
            
            Builder.BuildCharacter(attributes);

            return attributes;
        }

        /// <summary>
        /// The weaponInfo given here is used only for this build and is separate from the one
        /// loaded by WithWeapon in the last update.
        /// </summary>
        public static WeaponAttributes GetWeaponAttributes(WeaponInfo weaponInfo)
        {
            var attributes = new WeaponAttributes();
            
            Builder.BuildWeapon(attributes, weaponInfo);

            return attributes;
        }
    }
}
