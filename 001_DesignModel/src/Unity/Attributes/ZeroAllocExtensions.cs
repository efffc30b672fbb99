/*
 * Lookup helpers over design lists and a DesignSnapshot, built from plain loops: the Find
 * overloads type-test each element before asking the predicate, FindById scans by Id, and the
 * snapshot methods walk booster, upgrade and outfit hierarchies down to one nested entry. Each
 * returns the first match in list order or null, except FindUpgradeLevelMax, which returns the
 * highest level. AddValues folds one modifier into running absolute and relative totals.
 */
using System.Collections.Generic;
using Design.Model.Base;
using Design.Model.Entity;
using Design.Model.Entity.Attributes;
using Design.Model.Entity.Modifiers;
using Design.Model.Enums;
using Design.Model.Unity.Api;

namespace Design.Model.Unity.Attributes
{
    static internal class ZeroAllocExtensions
    {
        /// <summary>
        /// The type test runs before Match, so the predicate sees only TAttribute elements;
        /// elements of other subtypes are skipped, not rejected.
        /// </summary>
        public static TAttribute Find<TAttribute, TModifier>(this List<CharacterAttribute> attributes, IPredicate<TAttribute, TModifier> predicate) where TAttribute : CharacterAttribute where TModifier : Modifier
        {
            for (int i = 0; i < attributes.Count; i++)
            {
                if (attributes[i] is TAttribute result && predicate.Match(result))
                    return result;
            }

            return null;
        }

        /// <summary>
        /// Same scan for weapon attribute lists.
        /// </summary>
        public static TAttribute Find<TAttribute, TModifier>(this List<WeaponAttribute> attributes, IPredicate<TAttribute, TModifier> predicate) where TAttribute : WeaponAttribute where TModifier : Modifier
        {
            for (int i = 0; i < attributes.Count; i++)
            {
                if (attributes[i] is TAttribute result && predicate.Match(result))
                    return result;
            }

            return null;
        }

        /// <summary>
        /// TModifier comes from the predicate, so a WeaponPredicate returns only a WeaponModifier
        /// whose type and category both match.
        /// </summary>
        public static TModifier Find<TAttribute, TModifier>(this List<Modifier> modifiers, IPredicate<TAttribute, TModifier> predicate) where TAttribute : Attribute where TModifier : Modifier
        {
            for (int i = 0; i < modifiers.Count; i++)
            {
                if (modifiers[i] is TModifier result && predicate.Match(result))
                    return result;
            }

            return null;
        }
        
        /// <summary>
        /// foreach over List&lt;T&gt; uses the list's struct enumerator, so no enumerator object is
        /// allocated; with duplicate ids the earlier entry wins.
        /// </summary>
        public static T FindById<T>(this List<T> entities, int id) where T : DesignEntity
        {
            foreach (var entity in entities)
            {
                if (entity.Id == id)
                    return entity;
            }

            return null;
        }

        /// <summary>
        /// Keeps scanning later boosters with the same id if the first has no matching Order; null
        /// when nothing matches.
        /// </summary>
        public static BoosterQuality FindBoosterQuality(this DesignSnapshot model, int boosterId, int boosterQuality)
        {
            foreach (var booster in model.Boosters)
            {
                if (booster.Id == boosterId)
                {
                    foreach (var level in booster.Qualities)
                    {
                        if (level.Order == boosterQuality)
                            return level;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same two-level search as FindBoosterQuality, matching Level instead of Order.
        /// </summary>
        public static UpgradeLevel FindUpgradeLevel(this DesignSnapshot model, int upgradeId, int upgradeLevel)
        {
            foreach (var upgrade in model.Upgrades)
            {
                if (upgrade.Id == upgradeId)
                {
                    foreach (var level in upgrade.Levels)
                    {
                        if (level.Level == upgradeLevel)
                            return level;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Scans every upgrade with the id, so with duplicates the highest level across them wins;
        /// ties keep the first seen. Levels 1, 3, 2 give 3; no match gives null.
        /// </summary>
        public static UpgradeLevel FindUpgradeLevelMax(this DesignSnapshot model, int upgradeId)
        {
            UpgradeLevel maxLevel = null;
            foreach (var upgrade in model.Upgrades)
            {
                if (upgrade.Id == upgradeId)
                {
                    foreach (var level in upgrade.Levels)
                    {
                        if (maxLevel == null || maxLevel.Level < level.Level)
                            maxLevel = level;
                    }
                }
            }
            return maxLevel;
        }

        /// <summary>
        /// Descends outfit by DesignId, level by item.Level, then influence by upgrade id; the ?.
        /// skips influences whose Upgrade is null instead of throwing.
        /// </summary>
        public static UpgradeInfluence FindUpgradeInfluence(this DesignSnapshot model, Upgrade upgrade, IOutfit item)
        {
            foreach (var outfit in model.Outfits)
            {
                if (outfit.Id == item.DesignId)
                {
                    foreach (var level in outfit.Levels)
                    {
                        if (level.Level == item.Level)
                        {
                            foreach (var upgradeInfluence in level.UpgradeInfluences)
                            {
                                if (upgradeInfluence.Upgrade?.Id == upgrade.Id)
                                    return upgradeInfluence;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same walk as the outfit overload, but matches each quality's Order to item.Quality.
        /// </summary>
        public static UpgradeInfluence FindUpgradeInfluence(this DesignSnapshot model, Upgrade upgrade, IBooster item)
        {
            foreach (var booster in model.Boosters)
            {
                if (booster.Id == item.DesignId)
                {
                    foreach (var level in booster.Qualities)
                    {
                        if (level.Order == item.Quality)
                        {
                            foreach (var upgradeInfluence in level.UpgradeInfluences)
                            {
                                if (upgradeInfluence.Upgrade?.Id == upgrade.Id)
                                    return upgradeInfluence;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Scales by 1 + factor: Value 0.1 with factor 0.5 adds 0.15 to relative when Relative is
        /// set, else to absolute. The default factor 0 adds Value unchanged.
        /// </summary>
        public static void AddValues(this Modifier modifier, ref float absolute, ref float relative, float factor = 0)
        {
            if (modifier.Relative)
                relative += (float)(modifier.Value * (1 + factor));
            else
                absolute += (float)(modifier.Value * (1 + factor));
        }
    }
}
