/*
 * Checks that the attribute builder turns a small design snapshot and a player's items into
 * character and weapon values. The Builder helper makes the snapshot and item set for both tests.
 * Each test then builds into attribute objects and compares the results with sums worked by hand.
 * The expected values show three rules: outfit and booster levels add to an upgrade's own level, a
 * level past the last defined one is capped, and resistance and the medical kit bonus act on move
 * speed.
 */
using System.Collections.Generic;
using Design.Model;
using Design.Model.Entity;
using Design.Model.Entity.Attributes.Character;
using Design.Model.Entity.Attributes.Weapon;
using Design.Model.Entity.Modifiers.Character;
using Design.Model.Entity.Modifiers.Weapon;
using Design.Model.Entity.Settings;
using Design.Model.Enums;
using Design.Model.Unity.Api;
using Design.Model.Unity.Attributes;
using Xunit;

namespace Tests
{
    public class AttributesTests
    {
        /// <summary>
        /// One item type serves as every kind of input the builder takes. The tests set only the
        /// fields each kind needs: Level for upgrades and outfits, Quality for boosters, DesignId
        /// for all.
        /// </summary>
        private class Item : IUpgrade, IOutfit, IBooster, IKit, IWeapon
        {
            public int DesignId { get; set; }
            public int Level { get; set; }
            public int Quality { get; set; }
        }

        /// <summary>
        /// Design id 100 matches the pistol weapon row of the snapshot. The same instance is passed
        /// to WithWeapon and to BuildWeapon.
        /// </summary>
        private static readonly Item Pistol = new Item { DesignId = 100 };

        // Base rows: health 100, move speed 5, medical kit bonus 0.5, pistol armor 10.
        // Upgrade 1 level L: health +10*L %; upgrade 2 (max level 2) level L: pistol armor +5*L, pistol damage +L.
        // Outfit 10 level 2: upgrade 1 +1, upgrade 2 +1; booster 20 quality 1: upgrade 1 +2.
        private static AttributesBuilder Builder()
        {
            var vitality = new Upgrade { Id = 1 };
            // Four levels exist so that level 1, raised by 1 from the outfit and 2 from the
            // booster, still finds a row: 1 + 1 + 2 = 4 gives +40 % health.
            for (var l = 1; l <= 4; l++)
                vitality.Levels.Add(new UpgradeLevel { Level = l, Modifiers = { new HealthModifier { Relative = true, Value = 0.1 * l } } });
            var plating = new Upgrade { Id = 2 };
            // Only two levels exist, so level 2 raised by the outfit to 3 is held at 2 in the
            // expected values, giving +10 armor and +2 damage.
            for (var l = 1; l <= 2; l++)
                plating.Levels.Add(new UpgradeLevel { Level = l, Modifiers =
                {
                    new ArmorModifier { WeaponCategory = WeaponCategory.Pistol, Value = 5 * l },
                    new DamagePerShotModifier { WeaponCategory = WeaponCategory.Pistol, Value = l }
                } });
            var snapshot = new DesignSnapshot
            {
                CharacterInitialSettings = new CharacterInitialSettings { Attributes =
                {
                    new HealthAttribute { Value = 100 }, new MoveSpeedAttribute { Value = 5 },
                    new MedicalKitBonusAttribute { Value = 0.5 }, new ArmorAttribute { WeaponCategory = WeaponCategory.Pistol, Value = 10 }
                } },
                Upgrades = new List<Upgrade> { vitality, plating },
                Outfits = new List<Outfit> { new Outfit { Id = 10, Levels = { new OutfitLevel { Level = 2, UpgradeInfluences =
                {
                    new UpgradeInfluence { Upgrade = vitality, LevelGain = 1 }, new UpgradeInfluence { Upgrade = plating, LevelGain = 1 }
                } } } } },
                Boosters = new List<Booster> { new Booster { Id = 20, Qualities = { new BoosterQuality { Order = 1, UpgradeInfluences =
                {
                    new UpgradeInfluence { Upgrade = vitality, LevelGain = 2 }
                } } } } },
                Weapons = new List<Weapon> { new Weapon { Id = 100, Category = WeaponCategory.Pistol, Attributes = { new DamagePerShotAttribute { Value = 20 } }, Modifiers =
                {
                    new DamagePerShotModifier { WeaponCategory = WeaponCategory.Smg, Value = 100 },
                    new DamagePerShotModifier { WeaponCategory = WeaponCategory.Pistol, Relative = true, Value = 0.5 },
                    new MoveSpeedModifier { Relative = true, Value = -0.2 }
                } } },
                MedicalKits = new List<MedicalKit> { new MedicalKit { Id = 30, Modifiers = { new MoveSpeedModifier { Value = 1 } } } },
                SteamKits = new List<SteamKit>
                {
                    new SteamKit { Id = 40, Modifiers = { new MoveSpeedModifierResistance { Relative = true, Value = 0.3 } } },
                    new SteamKit { Id = 41, Modifiers = { new MoveSpeedModifierResistance { Relative = true, Value = 0.1 } } }
                }
            };
            // The weapon's own modifiers reach the character too. Its relative -0.2 move speed
            // modifier is the one the resistance test shrinks.
            return new AttributesBuilder(snapshot)
                .WithUpgrades(new[] { new Item { DesignId = 1, Level = 1 }, new Item { DesignId = 2, Level = 2 } })
                .WithOutfits(new[] { new Item { DesignId = 10, Level = 2 } })
                .WithBoosters(new[] { new Item { DesignId = 20, Quality = 1 } })
                .WithWeapon(Pistol)
                .WithMedicalKit(new Item { DesignId = 30 });
        }

        [Fact]
        public void BuildsCharacterAndWeaponFromUpgradesRaisedByOutfitsAndBoosters()
        {
            var character = new CharacterAttributes();
            var weapon = new WeaponAttributes();
            // BuildCharacter returns the builder, so one configured builder fills both objects in
            // a single chain.
            Builder().BuildCharacter(character).BuildWeapon(weapon, Pistol);

            Assert.Equal(140, character.HealthMax, 3); // upgrade 1 at 1+1+2 = 4: 100 * 1.4
            Assert.Equal(20, character.GetArmor(WeaponCategory.Pistol), 3); // upgrade 2 at 2+1 capped to 2: 10 + 10
            // No Smg row exists in the base attributes and no upgrade touches Smg armor, so the
            // value stays 0.
            Assert.Equal(0, character.GetArmor(WeaponCategory.Smg), 3);
            Assert.Equal(32, weapon.DamagePerShot, 3); // 20 * 1.5 + 2; the Smg modifier stays out
        }

        [Fact]
        public void ResistanceShrinksAModifierButNeverFlipsItsSign()
        {
            var character = new CharacterAttributes();
            // One builder is reused for both builds. The second WithSteamKit, with kit 41, must
            // replace kit 40: keeping both (0.3 + 0.1 resistance) would flip the -20 % again and
            // give 6.5, not 6.0. The same character object is built twice, so values from the
            // first build must not carry over.
            var builder = Builder();

            // Weapon -20 % with +30 % resistance would flip to +10 %, so 0 %; kit flat 1 * (1 + 0.5).
            builder.WithSteamKit(new Item { DesignId = 40 }).BuildCharacter(character);
            Assert.Equal(6.5, character.MoveSpeed, 3);

            // -20 % with +10 % resistance keeps its sign: 5 * 0.9 + 1.5.
            builder.WithSteamKit(new Item { DesignId = 41 }).BuildCharacter(character);
            Assert.Equal(6.0, character.MoveSpeed, 3);
        }
    }
}
