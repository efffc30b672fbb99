/*
 * Idle reminder first fired seven days after scheduling and then repeated weekly; the Android
 * adapter sends that repeat as 604800000 milliseconds.
 */
using System;
using SmartLocalization;

namespace NORLAVEX.Notifications.Messages
{
    public sealed class WeekIdleNotification : NotificationMessage
    {
        private const string WeekIdleKey = "Notification.WeekIdle";

        public WeekIdleNotification(int id) : base(id)
        {
            DelayTime      = new TimeSpan(7, 0, 0, 0);
            RepeatInterval = RepeatInterval.Week;
        }

        public override string Message
        {
            get { return LanguageManager.Instance.GetTextValue(WeekIdleKey) ?? WeekIdleKey;}
        }
    }
}
