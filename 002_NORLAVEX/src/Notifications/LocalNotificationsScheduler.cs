/*
 * Ties notification scheduling to the app lifecycle. Scheduled and shown notifications are removed
 * at Start and again on resume. A SendNotificationSignal is fired on pause, so new notifications
 * are scheduled from the moment the player leaves.
 */
using JetBrains.Annotations;
using Zenject;
using UnityEngine;
using Loging;
using NORLAVEX.Core;
using NORLAVEX.Notifications.Commands;

namespace NORLAVEX.Notifications
{
    public class LocalNotificationsScheduler : MonoBehaviour
    {
        [Inject, UsedImplicitly] private INotificationManager _notificationManager;
        [Inject, UsedImplicitly] private SignalBus _signalBus;

        [UsedImplicitly]
        private void Start()
        {
            _notificationManager.CancelAllNotification();
            _notificationManager.ClearAllNotification();
        }

        [UsedImplicitly]
        private void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                _signalBus.Fire<SendNotificationSignal>();
            }
            else
            {
                _notificationManager.CancelAllNotification();
                _notificationManager.ClearAllNotification();
            }
        }
    }
}
