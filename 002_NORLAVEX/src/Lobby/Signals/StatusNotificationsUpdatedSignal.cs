/*
 * Signal carrying the current list of status notifications to subscribers, replacing any earlier
 * list they held.
 */
using System.Collections.Generic;
using NORLAVEX.Core.Signals;
using NORLAVEX.Lobby.Screens.StatusNotification.Domain;

namespace NORLAVEX.Lobby.Signals
{
    public sealed class StatusNotificationsUpdatedSignal : ISignalModel
    {
        public List<IStatusNotification> StatusNotifications { get; set; }
    }
}
