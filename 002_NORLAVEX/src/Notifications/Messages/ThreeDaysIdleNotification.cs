/*
 * Idle reminder set to fire three days after scheduling; its text is localized, or is the key when
 * no translation exists.
 */
using System;
using SmartLocalization;

namespace NORLAVEX.Notifications.Messages
{
    public sealed class ThreeDaysIdleNotification : NotificationMessage
    {
        private const string ThreeDaysIdleKey = "Notification.ThreeDaysIdle";

        public ThreeDaysIdleNotification(int id) : base(id)
        {
            DelayTime = new TimeSpan(3, 0, 0, 0);
        }

        public override string Message
        {
            get { return LanguageManager.Instance.GetTextValue(ThreeDaysIdleKey) ?? ThreeDaysIdleKey; }
        }
    }
}
