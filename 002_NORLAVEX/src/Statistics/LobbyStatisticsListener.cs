/*
 * Each handler asks the notifier for an event, fills in its fields from the signal and then sends
 * it. The tutorial handler uses the Send overload that takes only a type, because that event has
 * no fields of its own. Initialize must run before signals arrive, and Dispose removes the same
 * four handlers.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Services.Stores.Domain;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.Statistics.Events;
using NORLAVEX.Tutorial.Signals;
using Zenject;

namespace NORLAVEX.Statistics
{
    /// <summary>
    /// Turns the lobby's signals into statistics: a daily reward taken, a level reached, a store
    /// purchase gone through and the craft tutorial completed. Taken daily rewards are counted in the
    /// character's statistics, which are kept on the server.
    /// </summary>
    public sealed class LobbyStatisticsListener : IInitializable, IDisposable
    {
        [Inject, UsedImplicitly] private IStatisticsNotifier _statisticsNotifier;
        [Inject, UsedImplicitly] private ICharacterStatisticsModel _characterStatisticsModel;
        [Inject, UsedImplicitly] private ILobbyStatisticsService _lobbyStatisticsService;
        [Inject, UsedImplicitly] private IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private SignalBus _signalBus;

        public void Initialize()
        {
            _signalBus.Subscribe<DailyBonusTakenSignal>(OnDailyBonusTaken);
            _signalBus.Subscribe<LevelupSignal>(OnLevelup);
            _signalBus.Subscribe<TransactionCompleteSignal>(OnTransactionComplete);
            _signalBus.Subscribe<CompleteCraftTutorialSignal>(OnCompleteCraftTutorial);
        }

        public void Dispose()
        {
            // TryUnsubscribe does not throw for a handler that is not subscribed, so Dispose also
            // works when Initialize never ran.
            _signalBus.TryUnsubscribe<DailyBonusTakenSignal>(OnDailyBonusTaken);
            _signalBus.TryUnsubscribe<LevelupSignal>(OnLevelup);
            _signalBus.TryUnsubscribe<TransactionCompleteSignal>(OnTransactionComplete);
            _signalBus.TryUnsubscribe<CompleteCraftTutorialSignal>(OnCompleteCraftTutorial);
        }

        private void OnDailyBonusTaken(DailyBonusTakenSignal dailyBonusTakenSignal)
        {
            // The pre-increment stores the new total in the model, and the same value goes to the
            // server and the event. For example, four earlier claims give 5 in all three places.
            var count = ++_characterStatisticsModel.DailyPacksClaimedCount;
            _lobbyStatisticsService.SetDailyPacksClaimedCount(count);

            // The event instance comes from the notifier rather than being created here, so its
            // fields are set on that instance before it goes back to Send.
            var dailyRewardTakenEvent = _statisticsNotifier.GetEvent<DailyRewardTakenEvent>();
            dailyRewardTakenEvent.TotalTakenCount = count;
            // After the last bonus of the chain the status starts the chain again at its first step.
            dailyRewardTakenEvent.LastReward = dailyBonusTakenSignal.DailyBonusStatus.CurrentScenario ==
                                               _designSnapshot.DailyBonusSettings.Bonuses.Min(bonus => bonus.Order);
            _statisticsNotifier.Send(dailyRewardTakenEvent);
        }

        private void OnLevelup(LevelupSignal levelupSignal)
        {
            var levelupEvent = _statisticsNotifier.GetEvent<LevelupEvent>();
            levelupEvent.Level = levelupSignal.Level;
            _statisticsNotifier.Send(levelupEvent);
        }

        /// <summary>
        /// Only a purchase the store authorized counts; a failed or cancelled one sends nothing.
        /// </summary>
        private void OnTransactionComplete(TransactionCompleteSignal transactionCompleteSignal)
        {
            var bundle = transactionCompleteSignal.MarketBundleModel;
            if (bundle.TransactionStatus != TransactionStatus.Authorized)
                return;

            // A design bundle is looked up only for hard-currency bundles. For any other bundle,
            // or a hard bundle whose id has no match in the list, hardCurrencyBundle is null and
            // GameAmount below falls back to 0.
            var hardCurrencyBundle = bundle is HardBundleModel ? _designSnapshot.HardCurrencyBundles.Find(b => b.Id == bundle.Id) : null;
            var transactionEvent = _statisticsNotifier.GetEvent<CompleteTransactionEvent>();
            // Currency and CurrencyAmount are the store's original price, not the granted in-game
            // amount.
            transactionEvent.Currency = bundle.OriginalCurrency;
            transactionEvent.CurrencyAmount = (float) bundle.OriginalAmount;
            transactionEvent.GameAmount = hardCurrencyBundle?.Amount ?? 0;
            transactionEvent.ItemId = bundle.Id.ToString();
            transactionEvent.ExternalTransactionId = bundle.TransactionId;
            _statisticsNotifier.Send(transactionEvent);
        }

        private void OnCompleteCraftTutorial()
        {
            // Nothing from the signal is read, so the parameterless handler form is used for the
            // subscription.
            _statisticsNotifier.Send<CompleteCraftTutorialEvent>();
        }
    }
}
