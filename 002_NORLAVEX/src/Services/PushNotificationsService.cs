/*
 * PushNotificationsService wires DevToDev's PushManager through Zenject's IInitializable and
 * IDisposable. Initialize assigns the four callbacks, sets the notification options, the Firebase
 * sender id and the custom icons, and turns push notifications on. Dispose clears the same four
 * callbacks. Only the token callbacks do any work: each logs its result and sets the static
 * FinishInitialize flag, while received and opened pushes are ignored.
 */
using System;
using System.Collections.Generic;
using DevToDev;
using NORLAVEX.Core.Notifications.PushNotifications;
using Zenject;
using Debug = UnityEngine.Debug;

//https://docs.devtodev.com/games-api/unity/3.5.0.13-integration#push-notifications
namespace NORLAVEX.Services
{
    public class PushNotificationsService : IInitializable, IDisposable
    {
        /// <summary>
        /// This flag starts false and becomes true once either token callback fires, whether it
        /// succeeds or fails; nothing here sets it back to false.
        /// </summary>
        public static bool FinishInitialize;

        private const string CustomSmallIcon = "ic_notif";
        private const string CustomLargeIcon = "ic_notif";

        /// <summary>
        /// The sender id is read from PushNotificationsSettings on every access rather than cached.
        /// </summary>
        private static string FirebaseSenderId => PushNotificationsSettings.FirebaseSenderId;

        public void Initialize()
        {
            Debug.Log("PushNotificationsService FirebaseSenderId:" + FirebaseSenderId);
            
            // Plain assignment replaces any handler set earlier instead of adding to it.
            PushManager.PushReceived = PushReceived;
            PushManager.PushOpened = PushOpened;
            PushManager.PushTokenFailed = PushTokenFailed;
            PushManager.PushTokenReceived = PushTokenReceived;

            PushManager.PushNotificationsOptions = DTDNotificationOptions.Badge |
                DTDNotificationOptions.Sound | DTDNotificationOptions.Alert | DTDNotificationOptions.Provisional;

            PushManager.FirebaseSenderId = FirebaseSenderId;

            PushManager.PushNotificationsEnabled = true;

            // Both the small and the large icon use the same resource name.
            PushManager.CustomSmallIcon = CustomSmallIcon;
            PushManager.CustomLargeIcon = CustomLargeIcon;
        }

        public void Dispose()
        {
            // Unsubscribe from receive push notification events

            PushManager.PushReceived = null;
            PushManager.PushOpened = null;
            PushManager.PushTokenFailed = null;
            PushManager.PushTokenReceived = null;
        }

        /// <summary>
        /// The handler is empty, so the additional data of incoming pushes is accepted but not
        /// used.
        /// </summary>
        private void PushReceived(IDictionary<string, string> pushAdditionalData)
        {
        }

        private void PushOpened(PushMessage pushMessage, ActionButton actionButton)
        {
        }

        private void PushTokenFailed(string error)
        {
            // Failure also sets the flag, so code waiting on it moves on with either outcome.
            FinishInitialize = true;
            Debug.LogError("push token failed: " + error);
        }

        private void PushTokenReceived(string pushToken)
        {
            FinishInitialize = true;
            Debug.Log("push token received: " + pushToken);
        }
    }
}
