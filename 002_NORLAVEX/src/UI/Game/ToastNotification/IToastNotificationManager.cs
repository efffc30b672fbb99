using NORLAVEX.UI.Game.ToastNotification.Domain;

namespace NORLAVEX.UI.Game.ToastNotification
{
    /// <summary>
    /// Queues toasts, shows urgent ones at once and forwards kills to the kill feed.
    /// </summary>
    public interface IToastNotificationManager
    {
        void AddNotification(IToastNotification notification);

        void ShowSingleNotification(IToastNotification notification);

        void ShowKillNotification(IToastNotification notification);
    }
}
