// Stand-in for the DevToDev analytics/push SDK: settings and callbacks are stored; there is no push service
// to register with, so enabling push reports the token as failed (and why). Analytics values are accepted and
// dropped.
using System;
using System.Collections.Generic;

namespace DevToDev
{
    [Flags]
    public enum DTDNotificationOptions
    {
        Badge = 1,
        Sound = 2,
        Alert = 4,
        Provisional = 8
    }

    public sealed class PushMessage
    {
    }

    public sealed class ActionButton
    {
    }

    public static class PushManager
    {
        public static Action<IDictionary<string, string>> PushReceived { get; set; }
        public static Action<PushMessage, ActionButton> PushOpened { get; set; }
        public static Action<string> PushTokenFailed { get; set; }
        public static Action<string> PushTokenReceived { get; set; }
        public static DTDNotificationOptions PushNotificationsOptions { get; set; }
        public static string FirebaseSenderId { get; set; }
        private static bool _pushNotificationsEnabled;

        public static bool PushNotificationsEnabled
        {
            get { return _pushNotificationsEnabled; }
            set
            {
                _pushNotificationsEnabled = value;
                if (value)
                {
                    PushTokenFailed?.Invoke(string.IsNullOrEmpty(FirebaseSenderId) ? "no Firebase sender id" : "no push service on this device");
                }
            }
        }
        public static string CustomSmallIcon { get; set; }
        public static string CustomLargeIcon { get; set; }
    }

    public sealed class CustomEventParams
    {
        public void AddParam(string name, string value)
        {
        }
    }

    public static class Analytics
    {
        public static string UserId { get; set; }

        public static void SetActiveLog(bool isActive)
        {
        }

        public static void CustomEvent(string eventName, CustomEventParams eventParams)
        {
        }
    }
}

namespace DTDEditor
{
    public enum DTDPlatform
    {
        Android
    }
}
