/*
 * Exposes the status notifications as a mutable List of IStatusNotification.
 */
using System.Collections.Generic;
using NORLAVEX.Lobby.Screens.StatusNotification.Domain;

namespace NORLAVEX.Lobby.Services
{
    public interface IStatusNotificationService
    {
        List<IStatusNotification> Notifications { get; }
    }
}
