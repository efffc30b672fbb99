/*
 * Status notification model pairing a blueprint with the time its craft ends, used for the
 * countdown.
 */
using System;
using Design.Model.Entity;
using UnityEngine;

namespace NORLAVEX.Lobby.Screens.StatusNotification.Domain
{
    public sealed class ForceCraftNotification : IStatusNotification
    {
        public Blueprint Blueprint { get; set; }
        public DateTime EndTime { get; set; }
    }
}
