/*
 * Defines the reward item types: a base that holds only an amount, and sealed subclasses for each
 * kind. XP, currencies, tokens and upgrade points carry just the amount. Material, blueprint,
 * outfit and booster items also hold the design entries their display needs. ConvertReward builds
 * every kind except blueprints.
 */
using Design.Model.Entity;

namespace NORLAVEX.UI.Domain.Rewards
{
    /// <summary>
    /// One part of a reward: an amount of something. The reward factory picks the item's view by
    /// its type.
    /// </summary>
    public abstract class RewardItem
    {
        /// <summary>
        /// The constructor is protected, so items are only made through the subclasses. The amount
        /// is not checked here; ConvertReward passes only positive values for the scalar amounts.
        /// </summary>
        protected RewardItem(int amount)
        {
            Amount = amount;
        }

        public int Amount { get; }
    }

    public sealed class XpRewardItem : RewardItem
    {
        public XpRewardItem(int amount) : base(amount)
        {
        }
    }

    public sealed class SoftCurrencyRewardItem : RewardItem
    {
        public SoftCurrencyRewardItem(int amount) : base(amount)
        {
        }
    }

    public sealed class HardCurrencyRewardItem : RewardItem
    {
        public HardCurrencyRewardItem(int amount) : base(amount)
        {
        }
    }

    public sealed class TokensRewardItem : RewardItem
    {
        public TokensRewardItem(int amount) : base(amount)
        {
        }
    }

    public sealed class UpgradePointsRewardItem : RewardItem
    {
        public UpgradePointsRewardItem(int amount) : base(amount)
        {
        }
    }

    public sealed class MaterialRewardItem : RewardItem
    {
        /// <summary>
        /// Material is the design entry ConvertReward found by id, and the amount is the server's
        /// count, passed on unchecked.
        /// </summary>
        public MaterialRewardItem(int amount, Material material) : base(amount)
        {
            Material = material;
        }

        public Material Material { get; }
    }

    /// <summary>
    /// A blueprint the reward unlocks; the level-up screen shows them with amount 0.
    /// </summary>
    public sealed class BlueprintRewardItem : RewardItem
    {
        public BlueprintRewardItem(int amount, Blueprint blueprint) : base(amount)
        {
            Blueprint = blueprint;
        }

        public Blueprint Blueprint { get; }
    }

    /// <summary>
    /// One outfit at a level.
    /// </summary>
    public sealed class OutfitRewardItem : RewardItem
    {
        public OutfitRewardItem(OutfitLevel outfitLevel) : base(1)
        {
            OutfitLevel = outfitLevel;
        }

        public OutfitLevel OutfitLevel { get; }
    }

    public sealed class BoosterRewardItem : RewardItem
    {
        /// <summary>
        /// Quality is the design quality matched on booster id and order. When built by
        /// ConvertReward, both Booster and Quality are non-null.
        /// </summary>
        public BoosterRewardItem(int amount, Booster booster, BoosterQuality quality) : base(amount)
        {
            Booster = booster;
            Quality = quality;
        }

        public Booster Booster { get; }

        public BoosterQuality Quality { get; }
    }
}
