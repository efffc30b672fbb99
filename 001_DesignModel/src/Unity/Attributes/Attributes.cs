/*
 * Computes final character and weapon attribute values from the design snapshot and the player's
 * equipment. Callers load state through the With methods, which replace rather than append, then
 * call BuildCharacter or BuildWeapon; each build first runs PreBuild, which recomputes effective
 * upgrade levels and kit bonuses from the current lists. Every value is the snapshot base scaled
 * by a percent sum and then offset by a flat sum, both taken from GetModifiersSummary, with
 * resistances adjusting some character attributes. The builder keeps its state between calls, so
 * Reset or fresh With calls are needed before reusing it for different equipment.
 */
using System;
using System.Collections.Generic;
using Design.Model.Entity.Attributes;
using Design.Model.Entity.Attributes.Character;
using Design.Model.Entity.Modifiers;
using Design.Model.Entity.Modifiers.Character;
using Design.Model.Enums;
using Design.Model.Unity.Api;
using Attribute = Design.Model.Entity.Attributes.Attribute;

// WARN: keep class members order intact!

namespace Design.Model.Unity.Attributes
{
    /// <summary>
    /// Base for attribute holders keyed by a struct type such as an enum; values live in Raw, so a
    /// key that was never set reads back as 0.
    /// </summary>
    public abstract class AttributesBase<TAttribute> where TAttribute : struct
    {
        /// <summary>
        /// The property has no setter, but the dictionary itself is mutable, so outside code can
        /// add, change or clear entries directly.
        /// </summary>
        public Dictionary<TAttribute, float> Raw { get; } = new Dictionary<TAttribute, float>();

        protected float Get(TAttribute type)
        {
            float value;
            // TryGetValue leaves value at 0 when the key is absent, so Get never throws for a
            // missing attribute and returns 0 instead.
            Raw.TryGetValue(type, out value);
            return value;
        }

        protected void Set(TAttribute type, float value)
        {
            // Indexer assignment adds a new key or overwrites an existing one, so repeated Set
            // calls keep only the last value.
            Raw[type] = value;
        }
    }

    public partial class AttributesBuilder
    {
        /// <summary>
        /// Snapshot that every lookup reads from; the builder keeps the instance it was given and
        /// never replaces it.
        /// </summary>
        private readonly DesignSnapshot _model;

        /// <summary>
        /// A single instance of each predicate is reused; Params is called with the current
        /// attribute type or category right before each Find or modifier summary.
        /// </summary>
        private readonly ArmorPredicate _armorPredicate;
        private readonly CharacterPredicate _characterPredicate;
        private readonly ResistancePredicate _resistancePredicate;
        private readonly WeaponPredicate _weaponPredicate;
        /// <summary>
        /// Filled once in the constructor with every WeaponCategory value, so BuildCharacter writes
        /// one armor entry per category.
        /// </summary>
        private readonly List<WeaponCategory> _weaponCategories;

        /// <summary>
        /// Equipment state set by the With methods; the weapon and kit lists hold at most one
        /// entry, because their With methods clear before adding.
        /// </summary>
        private readonly List<IUpgrade> _upgrades;
        private readonly List<IBooster> _boosters;
        private readonly List<IOutfit> _outfits;
        private readonly List<IWeapon> _weapons;
        private readonly List<IKit> _medicalKits;
        private readonly List<IKit> _steamKits;

        /// <summary>
        /// Maps upgrade id to effective level; rebuilt from scratch by each PreBuild and holds only
        /// upgrades that have a max level.
        /// </summary>
        private readonly Dictionary<int, int> _upgradeLevels;

        /// <summary>
        /// Cached by PreBuild from the MedicalKitBonus and SteamKitBonus character attributes, and
        /// zeroed by Reset.
        /// </summary>
        private float _medicalKitBonus;
        private float _steamKitBonus;

        public AttributesBuilder(DesignSnapshot model)
        {
            _model = model;

            _armorPredicate = new ArmorPredicate();
            _characterPredicate = new CharacterPredicate();
            _resistancePredicate = new ResistancePredicate();
            _weaponPredicate = new WeaponPredicate();
            _weaponCategories = new List<WeaponCategory>();

            _upgrades = new List<IUpgrade>();
            _boosters = new List<IBooster>();
            _outfits = new List<IOutfit>();
            _weapons = new List<IWeapon>();
            _medicalKits = new List<IKit>();
            _steamKits = new List<IKit>();
            _upgradeLevels = new Dictionary<int, int>();

            foreach (WeaponCategory category in Enum.GetValues(typeof(WeaponCategory)))
            {
                _weaponCategories.Add(category);
            }
        }

        #region with

        public AttributesBuilder WithUpgrades(IEnumerable<IUpgrade> upgrades)
        {
            // Clearing before AddRange makes each With call a replacement, so calling it twice
            // does not accumulate entries; a null argument makes AddRange throw after the list has
            // already been emptied.
            _upgrades.Clear();
            _upgrades.AddRange(upgrades);
            return this;
        }

        public AttributesBuilder WithBoosters(IEnumerable<IBooster> boosters)
        {
            _boosters.Clear();
            _boosters.AddRange(boosters);
            return this;
        }

        public AttributesBuilder WithOutfits(IEnumerable<IOutfit> outfits)
        {
            _outfits.Clear();
            _outfits.AddRange(outfits);
            return this;
        }

        public AttributesBuilder WithWeapon(IWeapon weapon)
        {
            // Only one weapon is kept; a later WithWeapon call replaces the earlier one.
            _weapons.Clear();
            _weapons.Add(weapon);
            return this;
        }

        public AttributesBuilder WithMedicalKit(IKit kit)
        {
            _medicalKits.Clear();
            _medicalKits.Add(kit);
            return this;
        }

        public AttributesBuilder WithSteamKit(IKit kit)
        {
            _steamKits.Clear();
            _steamKits.Add(kit);
            return this;
        }

        /// <summary>
        /// Clears equipment and derived state but keeps the snapshot, predicates and category list,
        /// so the same builder can be reused.
        /// </summary>
        public AttributesBuilder Reset()
        {
            _upgrades.Clear();
            _boosters.Clear();
            _outfits.Clear();
            _weapons.Clear();
            _medicalKits.Clear();
            _steamKits.Clear();
            _upgradeLevels.Clear();

            _medicalKitBonus = 0;
            _steamKitBonus = 0;

            return this;
        }

        #endregion

        #region build

        public AttributesBuilder BuildCharacter(CharacterAttributes attributes)
        {
            // PreBuild must run first so upgrade levels and kit bonuses reflect the current With
            // state.
            PreBuild();

            attributes.HealthMax = GetAttribute(CharacterAttributeType.Health);
            attributes.RegenAmount = GetAttribute(CharacterAttributeType.HealthRegen);
            attributes.RegenSpeed = GetAttribute(CharacterAttributeType.HealthRegenSpeed);
            attributes.ActionSpeed = GetAttribute(CharacterAttributeType.ActionSpeed);
            attributes.MoveSpeed = GetAttribute(CharacterAttributeType.MoveSpeed);
            attributes.MedicalKitBonus = GetAttribute(CharacterAttributeType.MedicalKitBonus);
            attributes.SteamKitBonus = GetAttribute(CharacterAttributeType.SteamKitBonus);
            attributes.RadarRange = GetAttribute(CharacterAttributeType.RadarRange);
            attributes.DetectDistance = GetAttribute(CharacterAttributeType.DetectDistance);
            attributes.HideDistance = GetAttribute(CharacterAttributeType.HideDistance);
            attributes.HideTime = GetAttribute(CharacterAttributeType.HideTime);
            attributes.RotationSmoothTime = GetAttribute(CharacterAttributeType.RotationSmoothTime);
            attributes.Acceleration = GetAttribute(CharacterAttributeType.Acceleration);
            attributes.SoftCurrencyProgression = GetAttribute(CharacterAttributeType.SoftCurrencyProgression);
            attributes.HardCurrencyProgression = GetAttribute(CharacterAttributeType.HardCurrencyProgression);
            attributes.RatingProgression = GetAttribute(CharacterAttributeType.RatingProgression);
            attributes.XpProgression = GetAttribute(CharacterAttributeType.XpProgression);

            foreach (WeaponCategory category in _weaponCategories)
            {
                // Indexer assignment overwrites any earlier value for the category, so rebuilding
                // into the same attributes object replaces old armor values.
                attributes.Armor[category] = GetAttributeArmor(category);
            }

            return this;
        }

        public AttributesBuilder BuildWeapon(WeaponAttributes attributes, IWeapon weapon)
        {
            PreBuild();

            Entity.Weapon weaponEntity = _model.Weapons.FindById(weapon.DesignId);
            // An unknown DesignId leaves every field of attributes untouched and still returns the
            // builder, so callers see whatever values the object held before; PreBuild has already
            // run by this point.
            if (weaponEntity == null)
            {
                return this;
            }

            // Each weapon attribute is looked up in the weapon entity's own attribute list,
            // filtered by the weapon's category, not in the character settings.
            attributes.DamagePerShot = GetAttribute(WeaponAttributeType.DamagePerShot, weaponEntity);
            attributes.Range = GetAttribute(WeaponAttributeType.Range, weaponEntity);
            attributes.SpreadAngle = GetAttribute(WeaponAttributeType.SpreadAngle, weaponEntity);
            attributes.MagazineSize = GetAttribute(WeaponAttributeType.MagazineSize, weaponEntity);
            attributes.AmmoPerShot = GetAttribute(WeaponAttributeType.AmmoPerShot, weaponEntity);
            attributes.SwitchTime = GetAttribute(WeaponAttributeType.SwitchTime, weaponEntity);
            attributes.ReloadTime = GetAttribute(WeaponAttributeType.ReloadTime, weaponEntity);
            attributes.CameraScale = GetAttribute(WeaponAttributeType.CameraScale, weaponEntity);
            attributes.SnipeDistance = GetAttribute(WeaponAttributeType.SnipeDistance, weaponEntity);
            attributes.SnipeResetTime = GetAttribute(WeaponAttributeType.SnipeResetTime, weaponEntity);
            attributes.SnipeSmoothTime = GetAttribute(WeaponAttributeType.SnipeSmoothTime, weaponEntity);
            attributes.SlowAfterShot = GetAttribute(WeaponAttributeType.SlowAfterShot, weaponEntity);
            attributes.SlowAfterShotTime = GetAttribute(WeaponAttributeType.SlowAfterShotTime, weaponEntity);
            attributes.SlowAimShot = GetAttribute(WeaponAttributeType.SlowAimShot, weaponEntity);
            attributes.SlowReload = GetAttribute(WeaponAttributeType.SlowReload, weaponEntity);
            attributes.AimAccuracy = GetAttribute(WeaponAttributeType.AimAccuracy, weaponEntity);
            attributes.AutoTargetAccuracy = GetAttribute(WeaponAttributeType.AutoTargetAccuracy, weaponEntity);
            attributes.AutoTargetRangeOn = GetAttribute(WeaponAttributeType.AutoTargetRangeOn, weaponEntity);
            attributes.AutoTargetRangeOff = GetAttribute(WeaponAttributeType.AutoTargetRangeOff, weaponEntity);
            attributes.EnhancedShotBonus = GetAttribute(WeaponAttributeType.EnhancedShotBonus, weaponEntity);
            attributes.EnhancedShotTime = GetAttribute(WeaponAttributeType.EnhancedShotTime, weaponEntity);
            attributes.AimCriticalHitChance = GetAttribute(WeaponAttributeType.AimCriticalHitChance, weaponEntity);
            attributes.CriticalHitChance = GetAttribute(WeaponAttributeType.CriticalHitChance, weaponEntity);
            attributes.CriticalHitFactor = GetAttribute(WeaponAttributeType.CriticalHitFactor, weaponEntity);
            attributes.ScratchHitChance = GetAttribute(WeaponAttributeType.ScratchHitChance, weaponEntity);
            attributes.ScratchHitFactor = GetAttribute(WeaponAttributeType.ScratchHitFactor, weaponEntity);
            attributes.ScratchHitDistance = GetAttribute(WeaponAttributeType.ScratchHitDistance, weaponEntity);
            attributes.ProjectileSpeed = GetAttribute(WeaponAttributeType.ProjectileSpeed, weaponEntity);
            attributes.TimeBetweenShots = GetAttribute(WeaponAttributeType.TimeBetweenShots, weaponEntity);
            attributes.DismissAngle = GetAttribute(WeaponAttributeType.DismissAngle, weaponEntity);

            return this;
        }

        private float GetAttribute(CharacterAttributeType attributeType)
        {
            // The base value comes from the character initial settings; when Find matches no
            // entry, the null-conditional yields null and ?? turns it into 0.
            float total = (float) (_model.CharacterInitialSettings.Attributes.Find(_characterPredicate.Params(attributeType))?.Value ?? 0);

            float percent;
            float flat;
            // GetModifiersSummary fills flat first and percent second, matching the out argument
            // order used in every call here.
            GetModifiersSummary(_characterPredicate.Params(attributeType), out flat, out percent);

            // Only attribute types listed in SupportedResistances have their modifier sums
            // adjusted by resistance modifiers.
            if (CharacterModifierResistance.SupportedResistances.Contains(attributeType))
            {
                float percentResistance;
                float flatResistance;
                GetModifiersSummary(_resistancePredicate.Params(attributeType), out flatResistance, out percentResistance);

                // The percent and flat parts are adjusted separately, each by its own resistance
                // sum.
                ApplyResistance(ref percent, percentResistance);
                ApplyResistance(ref flat, flatResistance);
            }

            // Example: base 100, percent 0.2 and flat 5 give 100 * 1.2 + 5 = 125; a percent of -1
            // cancels the base entirely and leaves only the flat part.
            return total * (1 + percent) + flat;
        }

        private float GetAttribute(WeaponAttributeType attributeType, Entity.Weapon weapon)
        {
            // Same formula as the character overload, except that the weapon's Category narrows
            // both the base lookup and the modifier summary, and no resistance step applies.
            float total = (float) (weapon.Attributes.Find(_weaponPredicate.Params(attributeType, weapon.Category))?.Value ?? 0);

            float percent;
            float flat;
            GetModifiersSummary(_weaponPredicate.Params(attributeType, weapon.Category), out flat, out percent);

            return total * (1 + percent) + flat;
        }

        private float GetAttributeArmor(WeaponCategory weaponCategory)
        {
            // Armor base values share the character initial settings list with the other character
            // attributes but are matched by weapon category instead of attribute type; there is no
            // resistance step.
            float total = (float) (_model.CharacterInitialSettings.Attributes.Find(_armorPredicate.Params(weaponCategory))?.Value ?? 0);

            float percent;
            float flat;
            GetModifiersSummary(_armorPredicate.Params(weaponCategory), out flat, out percent);

            return total * (1 + percent) + flat;
        }

        /// <summary>
        /// Adds resistance to value but never lets the sum cross zero: a result with the opposite
        /// sign becomes 0. Examples: -0.3 with 0.5 gives 0.2, the sign flips, so 0; 0.3 with -0.1
        /// gives 0.2 and is kept; -0.3 with -0.2 gives -0.5 and is kept. When value starts at 0 its
        /// sign is 0, so any nonzero resistance produces a different sign and the result stays 0.
        /// </summary>
        private void ApplyResistance(ref float value, float resistance)
        {
            int oldSign = Math.Sign(value);

            float newValue = value + resistance;
            int newSign = Math.Sign(newValue);

            if (newSign == 0 || newSign == oldSign)
            {
                value = newValue;
            }
            else
            {
                value = 0;
            }
        }

        #endregion

        #region prebuild

        /// <summary>
        /// Recomputes the effective level of every upgrade in the snapshot from the current
        /// upgrades, outfits and boosters, then refreshes the two kit bonuses.
        /// </summary>
        private void PreBuild()
        {
            // Cleared first so that upgrades skipped below keep no stale level from an earlier
            // build.
            _upgradeLevels.Clear();

            foreach (Entity.Upgrade upgrade in _model.Upgrades)
            {
                Entity.UpgradeLevel maxLevel = _model.FindUpgradeLevelMax(upgrade.Id);
                if (maxLevel == null)
                {
                    // WARN: if there is no upgrade level, it's end-of-upgrade and skip it.
                    continue;
                }

                // An upgrade the player does not hold starts at level 0, but outfits and boosters
                // can still raise it.
                int level = 0;

                // There is no break, so if the upgrades list holds the same DesignId more than
                // once, the last matching entry's level wins.
                foreach (IUpgrade upgradeLevel in _upgrades)
                {
                    if (upgradeLevel.DesignId == upgrade.Id)
                    {
                        level = upgradeLevel.Level;
                    }
                }

                foreach (IOutfit outfitLevel in _outfits)
                {
                    Entity.UpgradeInfluence influence = _model.FindUpgradeInfluence(upgrade, outfitLevel);
                    // Each equipped outfit, and below each booster, with a matching influence adds
                    // its LevelGain; a null influence adds nothing.
                    level += influence?.LevelGain ?? 0;
                }

                foreach (IBooster boosterLevel in _boosters)
                {
                    Entity.UpgradeInfluence influence = _model.FindUpgradeInfluence(upgrade, boosterLevel);
                    level += influence?.LevelGain ?? 0;
                }

                // Gains are summed before the cap at the max level, and only this upper bound is
                // applied. Example: held level 3, outfit gain 2, booster gain 1 and max 5 give
                // min(6, 5) = 5.
                _upgradeLevels[upgrade.Id] = Math.Min(level, maxLevel.Level);
            }

            // Computed after the level table is refilled, through the same GetAttribute path that
            // BuildCharacter uses.
            _medicalKitBonus = GetAttribute(CharacterAttributeType.MedicalKitBonus);
            _steamKitBonus = GetAttribute(CharacterAttributeType.SteamKitBonus);
        }

        #endregion
    }
}
