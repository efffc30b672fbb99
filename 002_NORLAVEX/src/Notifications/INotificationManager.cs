/*
 * Schedules, cancels and clears notifications by message type rather than by message instance.
 */
using System;

namespace NORLAVEX.Notifications
{
    public interface INotificationManager
    {
        void SendNotification<T>() where T : INotificationMessage;
        /// <summary>
        /// The delayed overload also takes params message arguments, matching the arguments of
        /// INotificationMessage.UpdateMessageArgs.
        /// </summary>
        void SendNotification<T>(TimeSpan delay, params object[] messageArgs) where T : INotificationMessage;
        void CancelNotification<T>() where T : INotificationMessage;
        void CancelNotification(Type type);
        void CancelAllNotification();
        void ClearNotification<T>() where T : INotificationMessage;
        void ClearAllNotification();
    }
}
