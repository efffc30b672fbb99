/*
 * Builds client-side reward info from a server reward. The scalar amounts come first in a fixed
 * order, followed by materials, outfits and boosters, each matched against the design snapshot.
 * The source only picks which RewardInfo subclass wraps that same item list.
 */
using System.Collections.Generic;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.UI.Domain.Rewards
{
    public static class RewardExtensions
    {
        /// <summary>
        /// Turns a server reward into reward items, looking materials, outfits and boosters up in the
        /// design data; an entry the design does not know is left out. The source picks the kind of
        /// reward info; level is the level a level-up reward is for.
        /// </summary>
        public static IRewardInfo ConvertReward(this PlainReward reward, RewardSource source, IDesignSnapshot designSnapshot,
            string id = null, int level = 0)
        {
            // An amount of zero or below adds no item. For example, Xp 50, Soft 0 and Hard 10 give
            // an XP item and then a hard currency item, with nothing for soft.
            var items = new List<RewardItem>();
            if (reward.Xp > 0) items.Add(new XpRewardItem(reward.Xp));
            if (reward.Soft > 0) items.Add(new SoftCurrencyRewardItem(reward.Soft));
            if (reward.Hard > 0) items.Add(new HardCurrencyRewardItem(reward.Hard));
            if (reward.Tokens > 0) items.Add(new TokensRewardItem(reward.Tokens));
            if (reward.UpgradePoints > 0) items.Add(new UpgradePointsRewardItem(reward.UpgradePoints));

            // A null collection from the server counts as empty, so a reward with only scalar
            // amounts still converts.
            foreach (var material in reward.Materials ?? new List<Material>())
            {
                var design = designSnapshot.Materials.Find(m => m.Id == material.Id);
                if (design != null) items.Add(new MaterialRewardItem(material.Amount, design));
            }

            foreach (var outfit in reward.Outfits ?? new List<Outfit>())
            {
                // Outfits match on both id and level, so an outfit whose level has no design row
                // is dropped even if its id exists. Each matched outfit becomes one item of amount
                // 1.
                var design = designSnapshot.OutfitLevels.Find(o => o.OutfitId == outfit.Id && o.Level == outfit.Level);
                if (design != null) items.Add(new OutfitRewardItem(design));
            }

            foreach (var booster in reward.Boosters ?? new List<Booster>())
            {
                var design = designSnapshot.Boosters.Find(b => b.Id == booster.Id);
                // A booster needs both its design and the quality whose Order equals the server
                // Quality. If either lookup fails, the booster is left out.
                var quality = designSnapshot.BoosterQualities.Find(q => q.BoosterId == booster.Id && q.Order == booster.Quality);
                if (design != null && quality != null) items.Add(new BoosterRewardItem(booster.Amount, design, quality));
            }

            // Id and items pass through unchanged. Level reaches only LevelupRewardInfo and is
            // otherwise ignored.
            switch (source)
            {
                case RewardSource.Levelup:
                    return new LevelupRewardInfo(id, items, level);
                case RewardSource.FirstBattle:
                    return new FirstBattleTutorialRewardInfo(id, items);
                case RewardSource.SecondBattle:
                    return new SecondBattleTutorialRewardInfo(id, items);
                default:
                    return new RewardInfo(id, items);
            }
        }
    }
}
