/*
 * Shows the lobby's status notifications as rows in a vertical layout. It rebuilds every row when
 * the panel is enabled, when the language changes or when an update signal arrives. While enabled
 * it listens to the language manager and the signal bus, and it stops listening on disable so a
 * hidden panel does no rebuilds. Each rebuild clears the layout, then asks the notification
 * factory for a view matching each model's runtime type, for at most three models.
 */
using JetBrains.Annotations;
using SmartLocalization;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Screens.StatusNotification.Domain;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.StatusNotification
{
    public sealed class StatusNotificationPanel : ViewPresenter
    {
        /// <summary>
        /// Only the first three notifications of a list get a row; with five, the fourth and fifth
        /// are not shown.
        /// </summary>
        private const int MaxVisibleCount = 3;

        [Inject, UsedImplicitly] private readonly IStatusNotificationService _statusNotificationService;
        [Inject, UsedImplicitly] private readonly INotificationFactory _notificationFactory;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;
        private VerticalLayoutGroup _itemsLayoutGroup;

        public override void BindComponents()
        {
            base.BindComponents();

            _itemsLayoutGroup = GetComponent<VerticalLayoutGroup>();
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            LanguageManager.Instance.OnChangeLanguage += OnLanguageChanged;
            _signalBus.Subscribe<StatusNotificationsUpdatedSignal>(OnNotificationUpdated);

            UpdateNotification(_statusNotificationService.Notifications);
        }

        protected override
            void OnDisable()
        {
            // Unsubscribing from the language manager is skipped when no instance exists.
            if (LanguageManager.Instance != null)
            {
                LanguageManager.Instance.OnChangeLanguage -= OnLanguageChanged;
            }

            _signalBus.TryUnsubscribe<StatusNotificationsUpdatedSignal>(OnNotificationUpdated);
            
            base.OnDisable();
        }

        private void OnLanguageChanged(LanguageManager thisLanguageManager)
        {
            UpdateNotification(_statusNotificationService.Notifications);
        }

        private void OnNotificationUpdated(StatusNotificationsUpdatedSignal signal)
        {
            UpdateNotification(signal.StatusNotifications);
        }

        private void UpdateNotification(System.Collections.Generic.List<IStatusNotification> statusNotifications)
        {
            // Each child is detached before Destroy because Destroy takes effect later in the
            // frame; without SetParent(null) childCount would never drop and this loop would not
            // end.
            while (_itemsLayoutGroup.transform.childCount > 0)
            {
                var child = _itemsLayoutGroup.transform.GetChild(0);
                child.transform.SetParent(null);
                Destroy(child.gameObject);
            }

            for (var index = 0; index < statusNotifications.Count && index < MaxVisibleCount; index++)
            {
                var model = statusNotifications[index];
                _notificationFactory.CreateNotificationItemView(model.GetType(), _itemsLayoutGroup.transform)
                    .ApplyModel(model);
            }
        }
    }
}
