/*
 * Schedules the app's local notifications whenever a SendNotificationSignal fires. Initialize
 * subscribes the handler and Dispose unsubscribes it. Each run sends the four fixed-delay
 * messages. If an outfit is being crafted, it then sends a craft-complete message timed to the
 * craft's end and naming the outfit.
 */
using System;
using System.Linq;
using Design.Model.Entity;
using Loging;
using SmartLocalization;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Notifications.Messages;
using JetBrains.Annotations;
using Zenject;

namespace NORLAVEX.Notifications.Commands
{
    public sealed class SendNotificationCommand : IInitializable, IDisposable
    {
        #region Dependencies

        /// <summary>
        /// Zenject injects these fields after construction and before Initialize, so they are set
        /// before any signal is handled.
        /// </summary>
        [Inject, UsedImplicitly] private ILobbyProfileModel _lobbyProfileModel;
        [Inject, UsedImplicitly] private IDesignSnapshot    _designSnapshot;

        #endregion

        private readonly INotificationManager _notificationManager;
        private readonly SignalBus            _signalBus;

        public SendNotificationCommand(INotificationManager notificationManager, SignalBus signalBus)
        {
            _notificationManager = notificationManager;
            _signalBus           = signalBus;
        }

        public void Initialize()
        {
            _signalBus.Subscribe<SendNotificationSignal>(OnSendNotificationSignal);
        }

        public void Dispose()
        {
            // TryUnsubscribe tolerates a handler that is not subscribed, so Dispose without a
            // prior Initialize does not throw.
            _signalBus.TryUnsubscribe<SendNotificationSignal>(OnSendNotificationSignal);
        }

        private void OnSendNotificationSignal()
        {
            Execute();
        }

        private void Execute()
        {
            _notificationManager.SendNotification<DailyStuffFirstNotification>();
            _notificationManager.SendNotification<DailyStuffSecondNotification>();
            _notificationManager.SendNotification<ThreeDaysIdleNotification>();
            _notificationManager.SendNotification<WeekIdleNotification>();

            // Craft complete notification handle.
            if (_lobbyProfileModel.OutfitsInProgress.Count > 0)
            {
                // Only the first outfit in progress gets a notification, since the manager keeps a
                // single craft-complete message.
                var outfitInProgress = _lobbyProfileModel.OutfitsInProgress[0];
                var delay            = outfitInProgress.EndStamp.Subtract(Core.TimerManager.CurrentTime);
                // An end stamp 90 minutes ahead yields a 90-minute delay; a finished craft gives
                // zero or negative ticks and no notification.
                if (delay.Ticks > 0)
                {
                    //Get bluePrint by level id
                    var bluePrint = _designSnapshot.Blueprints
                                                   .FirstOrDefault(b => b.OutfitLevelId == outfitInProgress.OutfitLevelId);
                    if (bluePrint != null)
                    {
                        var localize = bluePrint.GetLocalizationField(Design.Model.Enums.LocalizationField.Outfit);
                        var message  = LanguageManager.Instance.GetTextValue(localize);
                        // The localized outfit name becomes the format argument of the
                        // craft-complete text.
                        _notificationManager.SendNotification<CraftCompleteNotification>(delay, message);
                    }
                }
            }
        }
    }
}
