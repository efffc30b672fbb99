/*
 * Message set to fire one day after scheduling, with localized text that falls back to its key
 * when no translation is found.
 */
using System;
using SmartLocalization;

namespace NORLAVEX.Notifications.Messages
{
    public sealed class DailyStuffFirstNotification : NotificationMessage
    {
        private const string DailyStuffFirstKey = "Notification.DailyStuffFirst";

        public DailyStuffFirstNotification(int id) : base(id)
        {
            DelayTime = new TimeSpan(1, 0, 0, 0);
        }

        public override string Message
        {
            get { return LanguageManager.Instance.GetTextValue(DailyStuffFirstKey) ?? DailyStuffFirstKey; }
        }
    }
}
