/*
 * LobbyAttributesCalculator computes attribute figures for the lobby from profile data. It
 * converts lobby upgrades, outfits and boosters into the same input types the battle-side
 * calculator uses, then runs one reset-and-load sequence on its own static AttributesBuilder. That
 * builder is separate from AttributesCalculator's, and Init must be called before GetAttributes.
 * Each call builds new weapon and unit attributes and returns their raw dictionaries and armor in
 * a LobbyAttributesModel.
 */
using System.Collections.Generic;
using Design.Model;
using Design.Model.Enums;
using Design.Model.Unity.Api;
using Design.Model.Unity.Attributes;
using NORLAVEX.Attributes;
using NORLAVEX.Battle.Unit.Attributes;
using NORLAVEX.Battle.Weapon.DTO;
using WeaponInfo = NORLAVEX.Attributes.WeaponInfo;
using NORLAVEX.Lobby.Boosters;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Network.Domain;

namespace NORLAVEX.Services
{
    public static class LobbyAttributesCalculator
    {
        private static AttributesBuilder Builder { get; set; }

        public static void Init(DesignSnapshot designSnapshot)
        {
            Builder = new AttributesBuilder(designSnapshot);
        }

        public static LobbyAttributesModel GetAttributes(IEnumerable<CharacterUpgrade> upgrades,
            IEnumerable<IOutfitModel> outfits,
            IEnumerable<NORLAVEX.Lobby.Booster> boosters, WeaponInfo weaponInfo)
        {
            // Each input sequence is enumerated exactly once, into these lists, before the builder
            // sees it.
            var upgradesInfo = new List<UpgradeInfo>();
            var outfitsInfo = new List<OutfitInfo>();
            var boostersList = new List<NORLAVEX.Network.Domain.Booster>();

            foreach (var upgrade in upgrades)
            {
                upgradesInfo.Add(new UpgradeInfo(upgrade.Id, upgrade.Level));
            }

            foreach (var outfit in outfits)
            {
                // Only outfits with Dressed set are passed on; owned but undressed outfits do not
                // affect the figures.
                if (outfit.Dressed)
                {
                    outfitsInfo.Add(new OutfitInfo(outfit.Id, outfit.Level));
                }
            }

            foreach (var boosterItem in boosters)
            {
                // The booster design id is taken from the booster's QualityModel, and its quality
                // from the booster itself.
                boostersList.Add(new NORLAVEX.Network.Domain.Booster()
                {
                    DesignId = boosterItem.QualityModel.BoosterId,
                    Quality = boosterItem.Quality,
                });
            }

            // Unlike the battle-side calculator, no kit step is applied here, so kits never change
            // lobby figures.
            Builder
                .Reset()
                .WithUpgrades(upgradesInfo)
                .WithOutfits(outfitsInfo)
                .WithWeapon(weaponInfo)
                .WithBoosters(boostersList);

            var weapon = new WeaponAttributes();
            // The same weaponInfo is given to both WithWeapon and BuildWeapon.
            Builder.BuildWeapon(weapon, weaponInfo);

            var unit = new UnitAttributes();
            Builder.BuildCharacter(unit);

            // The model exposes the Raw dictionaries and the Armor table rather than the attribute
            // objects themselves.
            var result = new LobbyAttributesModel()
            {
                UnitAttributes = unit.Raw,
                Armor = unit.Armor,
                WeaponAttributes = weapon.Raw
            };

            return result;
        }
    }

    /// <summary>
    /// A plain data holder for the lobby, with Armor keyed by weapon category and the other two
    /// keyed by attribute type.
    /// </summary>
    public class LobbyAttributesModel
    {
        public Dictionary<WeaponCategory, float> Armor { get; set; }
        public Dictionary<CharacterAttributeType, float> UnitAttributes { get; set; }
        public Dictionary<WeaponAttributeType, float> WeaponAttributes { get; set; }
    }
}
