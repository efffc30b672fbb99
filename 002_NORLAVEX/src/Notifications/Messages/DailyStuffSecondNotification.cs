/*
 * Like the first daily message but scheduled two days out, with localized text that falls back to
 * its key.
 */
using System;
using SmartLocalization;

namespace NORLAVEX.Notifications.Messages
{
    public sealed class DailyStuffSecondNotification : NotificationMessage
    {
        private const string DailyStuffSecondKey = "Notification.DailyStuffSecond";

        public DailyStuffSecondNotification(int id) : base(id)
        {
            DelayTime = new TimeSpan(2, 0, 0, 0);
        }

        public override string Message
        {
            get { return LanguageManager.Instance.GetTextValue(DailyStuffSecondKey) ?? DailyStuffSecondKey; }
        }
    }
}
