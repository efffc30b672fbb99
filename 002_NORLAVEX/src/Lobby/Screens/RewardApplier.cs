/*
 * Applies rewards to the local player state: XP and level, soft and hard currency, tokens, upgrade
 * points, materials, outfits and boosters. Rewards come in two ways. CheckRewards drains the
 * reward service's queue of taken rewards and then applies any daily bonus. The three signals
 * subscribed in Initialize each carry a reward info. Both paths end in ApplyReward, which walks
 * the reward items, changes the matching model values and fires level-up and item-taken signals
 * along the way. Dispose removes the same three subscriptions that Initialize adds.
 */
#region Using Declarations

using Design.Model.Entity;
using Design.Model.Enums;
using Design.Model.Extensions;
using JetBrains.Annotations;
using System.Linq;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Boosters;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Lobby.Signals.Shop;
using NORLAVEX.UI.Domain.Rewards;
using Zenject;
using Material = NORLAVEX.Lobby.Rest.Api.Model.Material;
#endregion

namespace NORLAVEX.Lobby.Screens
{
    public sealed class RewardApplier : IRewardApplier, IInitializable, System.IDisposable
    {
        [Inject, UsedImplicitly] private IRewardService _rewardService;
        [Inject, UsedImplicitly] private IDailyBonusService _dailyBonusService;
        [Inject, UsedImplicitly] private IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private ILobbyProfileModel _lobbyProfile;
        [Inject, UsedImplicitly] private IWalletModel _wallet;
        [Inject, UsedImplicitly] private IBoosterEquipment _boosterEquipment;
        [Inject, UsedImplicitly] private ILobbyNotificationInfo _lobbyNotificationInfo;
        [Inject, UsedImplicitly] private SignalBus _signalBus;

        /// <summary>
        /// The loop ends only when PopTakenRewardInfo returns null, so it relies on each call
        /// handing out a new entry. Queued rewards are applied in the order they are popped, and
        /// the daily bonus is applied after all of them.
        /// </summary>
        public void CheckRewards()
        {
            var takenReward = _rewardService.PopTakenRewardInfo();
            while (takenReward != null)
            {
                ApplyReward(takenReward);
                takenReward = _rewardService.PopTakenRewardInfo();
            }

            var dailyBonus = _dailyBonusService.GetDailyBonusReward();
            if (dailyBonus != null)
            {
                ApplyReward(dailyBonus);
            }
        }

        public void Initialize()
        {
            _signalBus.Subscribe<AttachmentTakenSignal>(OnAttachmentTaken);
            _signalBus.Subscribe<SpecialOfferBoughtSignal>(OnSpecialOfferBought);
            _signalBus.Subscribe<QuestRewardTakenSignal>(OnQuestRewardTaken);
        }

        public void Dispose()
        {
            _signalBus.TryUnsubscribe<AttachmentTakenSignal>(OnAttachmentTaken);
            _signalBus.TryUnsubscribe<SpecialOfferBoughtSignal>(OnSpecialOfferBought);
            _signalBus.TryUnsubscribe<QuestRewardTakenSignal>(OnQuestRewardTaken);
        }

        private void OnAttachmentTaken(AttachmentTakenSignal attachmentTakenSignal)
        {
            ApplyReward(attachmentTakenSignal.RewardInfo);
        }

        private void OnSpecialOfferBought(SpecialOfferBoughtSignal specialOfferBoughtSignal)
        {
            ApplyReward(specialOfferBoughtSignal.RewardInfo);
        }

        private void OnQuestRewardTaken(QuestRewardTakenSignal questRewardTakenSignal)
        {
            ApplyReward(questRewardTakenSignal.RewardInfo);
        }

        /// <summary>
        /// The type checks are separate ifs, not an else-if chain, so an item that matches several
        /// types is applied for each match. XP items are the exception, since they end with
        /// continue.
        /// </summary>
        private void ApplyReward(IRewardInfo rewardInfo)
        {
            foreach (var rewardItem in rewardInfo.RewardItems)
            {
                // Only one LevelupSignal fires per XP item, carrying the final level. For example,
                // if Xp goes from 90 to 110 and GetLevelupByXp(110) gives level 4 while the stored
                // level is 2, Level becomes 4 and one signal with Level 4 fires.
                if (rewardItem is XpRewardItem)
                {
                    _lobbyProfile.Xp.Value += rewardItem.Amount;
                    var levelup = _designSnapshot.Levelups.GetLevelupByXp(_lobbyProfile.Xp.Value);
                    if (levelup.Level != _lobbyProfile.Level.Value)
                    {
                        _lobbyProfile.Level.Value = levelup.Level;
                        _signalBus.Fire(new LevelupSignal {Level = levelup.Level});
                    }
                    continue;
                }

                if (rewardItem is SoftCurrencyRewardItem)
                {
                    _wallet.Soft.Value += rewardItem.Amount;
                }

                if (rewardItem is HardCurrencyRewardItem)
                {
                    _wallet.Hard.Value += rewardItem.Amount;
                }

                if (rewardItem is TokensRewardItem)
                {
                    _lobbyProfile.Tokens.Value += rewardItem.Amount;
                }

                if (rewardItem is UpgradePointsRewardItem)
                {
                    // The upgrade-points notification is raised on every such item, whatever the
                    // amount.
                    _lobbyNotificationInfo.NewUpgradePoints.Value = true;
                    _lobbyProfile.UpgradePoints.Value += rewardItem.Amount;
                }

                if (rewardItem is MaterialRewardItem materialReward)
                {
                    // If the profile has no entry for this material id, a zero entry is added
                    // first, so the amount always lands on exactly one entry. ItemTakenSignal
                    // fires whether or not the material was new.
                    var material = _lobbyProfile.Materials.Find(m => m.Id == materialReward.Material.Id);
                    if (material == null)
                    {
                        material = new Material
                        {
                            Id = materialReward.Material.Id,
                            Amount = 0
                        };
                        _lobbyProfile.Materials.Add(material);
                    }
                    material.Amount += materialReward.Amount;
                    _signalBus.Fire(new ItemTakenSignal { AssetName = materialReward.Material.AssetName, Source = "Reward" });
                }

                if (rewardItem is OutfitRewardItem outfitReward)
                {
                    bool outfitIsNew = true;
                    // An owned outfit of a lower level is removed and then re-added below at the
                    // reward's level. An owned outfit of the same or higher level blocks the
                    // reward, and no signal fires. The break right after Remove stops the loop
                    // before the changed list is enumerated further.
                    foreach (var outfit in _lobbyProfile.Outfits)
                    {
                        if (outfit.Id == outfitReward.OutfitLevel.OutfitId)
                        {
                            if (outfit.Level < outfitReward.OutfitLevel.Level)
                            {
                                _lobbyProfile.Outfits.Remove(outfit);
                            }
                            else
                            {
                                outfitIsNew = false;
                            }
                            break;
                        }
                    }
                    if (outfitIsNew)
                    {
                        // A missing SetId on the outfit is stored as -1.
                        var newOutfit = new OutfitModel(outfitReward.OutfitLevel.OutfitId, outfitReward.OutfitLevel.Level, outfitReward.OutfitLevel.Outfit.SetId ?? -1, false);
                        _lobbyProfile.Outfits.Add(newOutfit);

                        _signalBus.Fire(new ItemTakenSignal { AssetName = outfitReward.OutfitLevel.AssetName, Source = "Reward" });
                    }
                }

                if (rewardItem is BoosterRewardItem boosterRewardItem)
                {
                    var boosterId = boosterRewardItem.Booster.Id;
                    var boosterQuality = boosterRewardItem.Quality.Order;
                    var boosterAmount = boosterRewardItem.Amount;
                    // Boosters are matched by design id and quality order. If no matching entry
                    // exists, the reward is silently dropped.
                    var booster = _boosterEquipment.Boosters.FirstOrDefault(b => b.DesignId == boosterId && b.Quality == boosterQuality);
                    if (booster != null)
                    {
                        var boosterStartAmount = booster.Amount.Value;
                        booster.Amount.Value += boosterAmount;

                        // The new-boosters flag is raised only when the stack was empty before
                        // this reward. For example, 0 + 2 raises it, while 3 + 2 just gives 5.
                        if(boosterStartAmount == 0)
                        {
                            _lobbyNotificationInfo.NewBoosters.Value = true;
                        }
                    }
                }
            }

            // This runs after all items, so Level already includes any level-up from this reward.
            // The flag is cleared when no blueprint has exactly the current level as its minimum.
            if (rewardInfo is LevelupRewardInfo)
            {
                var blueprints = _designSnapshot.Blueprints.Count(b => b.MinPlayerLevel == _lobbyProfile.Level.Value);
                _lobbyNotificationInfo.NewCraftItem.Value = blueprints > 0;
            }
        }
    }
}
