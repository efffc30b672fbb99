/*
 * Builds the lobby's status notifications from the profile's crafts in progress, crafted outfits,
 * the quest service's lists and the last mail update, clearing and refilling one list on every
 * change. Initialize subscribes to each source and builds once; Dispose removes those
 * subscriptions. Crafted notifications are kept in their own list and copied into every rebuild,
 * and mails are those of the last MailUpdatedSignal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Mailbox.Domain;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Screens.StatusNotification.Domain;
using NORLAVEX.Lobby.Signals;
using UniRx;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    /// <summary>
    /// The lobby's status notifications, rebuilt whenever their sources change: crafts under way,
    /// outfits crafted this session, finished quests whose reward is not taken, and bet prize and
    /// referral reward mails. Each rebuild fires StatusNotificationsUpdatedSignal.
    /// </summary>
    public sealed class StatusNotificationService : IStatusNotificationService, IInitializable, IDisposable
    {
        [Inject, UsedImplicitly] private readonly ILobbyProfileModel _lobbyProfileModel;
        [Inject, UsedImplicitly] private readonly IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private readonly IQuestsService _questsService;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        /// <summary>
        /// Holds the UniRx subscription to the crafts collection so Dispose can end it.
        /// </summary>
        private readonly CompositeDisposable _disposables = new CompositeDisposable();
        private readonly List<CraftedNotification> _craftedNotifications = new List<CraftedNotification>();
        /// <summary>
        /// Replaced, not merged, by each mail update; starting empty means a rebuild before any
        /// mail adds no mail notifications.
        /// </summary>
        private List<IMailModel> _mails = new List<IMailModel>();

        /// <summary>
        /// This same instance goes out in every StatusNotificationsUpdatedSignal, so receivers
        /// holding it see it change on the next rebuild.
        /// </summary>
        public List<IStatusNotification> Notifications { get; } = new List<IStatusNotification>();

        public void Initialize()
        {
            // Only changes in the number of crafts trigger a rebuild; replacing one craft with
            // another at the same count does not.
            _lobbyProfileModel.OutfitsInProgress.ObserveCountChanged().Subscribe(count => Rebuild()).AddTo(_disposables);
            _signalBus.Subscribe<OutfitCraftedSignal>(OnOutfitCrafted);
            _signalBus.Subscribe<QuestStatusUpdatedSignal>(Rebuild);
            _signalBus.Subscribe<QuestRewardTakenSignal>(Rebuild);
            _signalBus.Subscribe<MailUpdatedSignal>(OnMailUpdated);
            // The first build covers crafts and quests present before any signal arrives.
            Rebuild();
        }

        public void Dispose()
        {
            _disposables.Dispose();
            // TryUnsubscribe does not throw for a handler that is not subscribed, so Dispose also
            // runs without a prior Initialize.
            _signalBus.TryUnsubscribe<OutfitCraftedSignal>(OnOutfitCrafted);
            _signalBus.TryUnsubscribe<QuestStatusUpdatedSignal>(Rebuild);
            _signalBus.TryUnsubscribe<QuestRewardTakenSignal>(Rebuild);
            _signalBus.TryUnsubscribe<MailUpdatedSignal>(OnMailUpdated);
        }

        private void OnOutfitCrafted(OutfitCraftedSignal signal)
        {
            // An outfit id missing from the design data ignores the signal, with no notification
            // and no rebuild.
            var outfit = _designSnapshot.Outfits.FirstOrDefault(o => o.Id == signal.CharacterOutfit.Id);
            if (outfit != null)
            {
                _craftedNotifications.Add(new CraftedNotification {Outfit = outfit});
                Rebuild();
            }
        }

        private void OnMailUpdated(MailUpdatedSignal signal)
        {
            _mails = signal.MailModels ?? new List<IMailModel>();
            Rebuild();
        }

        private void Rebuild()
        {
            Notifications.Clear();
            // Crafts whose OutfitLevelId matches no blueprint get no notification.
            foreach (var craft in _lobbyProfileModel.OutfitsInProgress)
            {
                var blueprint = _designSnapshot.Blueprints.FirstOrDefault(b => b.OutfitLevelId == craft.OutfitLevelId);
                if (blueprint != null)
                {
                    Notifications.Add(new ForceCraftNotification {Blueprint = blueprint, EndTime = craft.EndStamp});
                }
            }

            Notifications.AddRange(_craftedNotifications);

            // Null lists count as empty; the master quests are included, so a completed, unclaimed
            // master gets a notification too.
            var quests = (_questsService.GetDailyQuests() ?? new List<IQuestInfo>()).Concat(_questsService.GetWeeklyQuests() ?? new List<IQuestInfo>());
            foreach (var quest in quests.Where(q => q.Completed && !q.RewardTaken))
            {
                Notifications.Add(new QuestFinishedNotification {QuestInfo = quest});
            }

            foreach (var mail in _mails)
            {
                var betPrizeMail = mail as BetPrizeMail;
                var referralRewardMail = mail as ReferralRewardMail;
                // Mails of any other type are skipped; notifications end up ordered as crafts,
                // crafted outfits, quests, then mails.
                if (betPrizeMail != null)
                {
                    Notifications.Add(new BetResultNotification {MailModel = betPrizeMail});
                }
                else if (referralRewardMail != null)
                {
                    Notifications.Add(new ReferralRewardNotification {MailModel = referralRewardMail});
                }
            }

            // Fires on every rebuild, even when the contents are unchanged.
            _signalBus.Fire(new StatusNotificationsUpdatedSignal {StatusNotifications = Notifications});
        }
    }
}
