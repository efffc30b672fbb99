using System;
using NORLAVEX.UI.Game.ToastNotification.Domain;

namespace NORLAVEX.UI.Game.ToastNotification
{
    /// <summary>
    /// Shows one toast at a time; FinishEvent fires when it has faded out.
    /// </summary>
    public interface IToastNotificationView
    {
        event Action FinishEvent;

        void ApplyNotification(IToastNotification notification);
    }
}
