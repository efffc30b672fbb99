// Stand-in for the DevToDev analytics/push SDK: settings and callbacks are stored; there is no push service
// to register with, so enabling push reports the token as failed (and why). There is no analytics service:
// custom events are kept in the order they came (as the SDK queues them to send) and, with the SDK's log
// on, written to the console.
using System;
using System.Collections.Generic;
using System.Linq;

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
        internal readonly List<string> Params = new List<string>();

        public void AddParam(string name, string value)
        {
            Params.Add(name + "=" + value);
        }
    }

    public static class Analytics
    {
        private static readonly List<string> Queue = new List<string>();
        private static bool _activeLog;

        public static string UserId { get; set; }

        /// <summary>
        /// The custom events sent so far, each as "Name param=value ...".
        /// </summary>
        public static List<string> Events
        {
            get
            {
                lock (Queue)
                {
                    return new List<string>(Queue);
                }
            }
        }

        public static void SetActiveLog(bool isActive)
        {
            _activeLog = isActive;
        }

        public static void CustomEvent(string eventName, CustomEventParams eventParams)
        {
            var text = string.Join(" ", new[] {eventName}.Concat(eventParams.Params));
            lock (Queue)
            {
                Queue.Add(text);
            }

            if (_activeLog)
            {
                Console.WriteLine("[DevToDev] " + text);
            }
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
