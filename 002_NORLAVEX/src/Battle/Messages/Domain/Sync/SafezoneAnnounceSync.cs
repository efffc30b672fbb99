/*
 * Sync message announcing a source and a destination safe zone area, and the time until the change
 * becomes active.
 */
using System;
using NORLAVEX.Battle.Safezone;

namespace NORLAVEX.Battle.Messages.Domain.Sync
{
    public class SafezoneAnnounceSync : Message, IMessageSync
    {
        public SafezoneArea Src { get; set; }

        public SafezoneArea Dst { get; set; }
        public TimeSpan ActiveIn { get; set; }
    }
}
