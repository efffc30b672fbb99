/*
 * Sends, cancels and clears notification messages one at a time or all at once. Only
 * CancelAllNotification returns a bool.
 */
namespace NORLAVEX.Notifications
{
    public interface INotificationAdapter
    {
        void SendNotification(INotificationMessage notification);
        void CancelNotification(INotificationMessage message);
        bool CancelAllNotification();
        void ClearNotification(INotificationMessage message);
        void ClearAllNotification();
    }
}
