/*
 * Bridges notification requests to a Java local-notification service through Unity's JNI wrappers.
 * Each call builds fresh handles to the UnityPlayer class, its current activity and the service
 * class. It then calls one static service method with the activity and disposes the handles to
 * release the Java references. SendNotification also fills a notification data object with id,
 * title, text and an optional repeat interval, and passes the delay in milliseconds.
 * CancelAllNotification makes no Java call and returns false.
 */
using UnityEngine;
using System.Diagnostics.CodeAnalysis;

namespace NORLAVEX.Notifications.Adapters
{
    [SuppressMessage("ReSharper", "ArrangeObjectCreationWhenTypeEvident")]
    public sealed class AndroidNotificationAdapter : INotificationAdapter
    {
        private const string UnityPlayerClassName  = "com.unity3d.player.UnityPlayer";
        private const string NotifServiceClassName = "com.braredex.kyiv.localnotifications.LocalNotificationService";
        private const string NotifClassName        = "com.braredex.kyiv.localnotifications.LocalNotification";

        public AndroidNotificationAdapter()
        {
            Loging.LogService.Log(this, Loging.LogType.Notification, "Create android notification adapter");
        }

        public void SendNotification(INotificationMessage notification)
        {
            var unityPlayer           = new AndroidJavaClass(UnityPlayerClassName);
            var unityActivity         = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            var unityNotifService     = new AndroidJavaClass(NotifServiceClassName);
            var unityNotificationData = new AndroidJavaObject(NotifClassName);
            unityNotificationData.Set("Id", notification.Id);
            unityNotificationData.Set("Title", notification.Title);
            unityNotificationData.Set("Text", notification.Message);

            if (notification.RepeatInterval != RepeatInterval.None)
            {
                unityNotificationData.Set("IsRepeatable", true);
                // The interval is sent as whole milliseconds in a long: for RepeatInterval.Week, 7
                // days is 604800 seconds, so 604800000 is set.
                unityNotificationData.Set("RepeatInterval", (long) (notification.RepeatInterval.ToTimeSpan().TotalSeconds * 1000));
            }

            // The delay is converted the same way, so a one-day delay becomes 86400000; the cast
            // drops any fraction of a millisecond.
            unityNotifService.CallStatic("scheduleNotification", unityActivity, unityNotificationData, (long) (notification.DelayTime.TotalSeconds * 1000));
            unityNotificationData.Dispose();
            unityNotifService.Dispose();
            unityActivity.Dispose();
            unityPlayer.Dispose();
        }

        public void CancelNotification(INotificationMessage notification)
        {
            var unityPlayer       = new AndroidJavaClass(UnityPlayerClassName);
            var unityActivity     = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            var unityNotifService = new AndroidJavaClass(NotifServiceClassName);
            // Matches by id only, so no other field of the message is read here.
            unityNotifService.CallStatic("cancelScheduledNotification", unityActivity, notification.Id);
            unityNotifService.Dispose();
            unityActivity.Dispose();
            unityPlayer.Dispose();
        }

        public bool CancelAllNotification()
        {
            // NotificationManager reads false as a cue to cancel each known notification by id
            // instead.
            return false;
        }

        public void ClearNotification(INotificationMessage notification)
        {
            var unityPlayer       = new AndroidJavaClass(UnityPlayerClassName);
            var unityActivity     = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            var unityNotifService = new AndroidJavaClass(NotifServiceClassName);
            unityNotifService.CallStatic("cancelNotification", unityActivity, notification.Id);
            unityNotifService.Dispose();
            unityActivity.Dispose();
            unityPlayer.Dispose();
        }

        public void ClearAllNotification()
        {
            var unityPlayer       = new AndroidJavaClass(UnityPlayerClassName);
            var unityActivity     = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            var unityNotifService = new AndroidJavaClass(NotifServiceClassName);
            unityNotifService.CallStatic("cancelAllNotifications", unityActivity);
            unityNotifService.Dispose();
            unityActivity.Dispose();
            unityPlayer.Dispose();
        }
    }
}
