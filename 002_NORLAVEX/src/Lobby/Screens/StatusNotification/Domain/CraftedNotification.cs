/*
 * Status notification model holding the crafted outfit that CraftedItemView displays.
 */
using Design.Model.Entity;
using UnityEngine;

namespace NORLAVEX.Lobby.Screens.StatusNotification.Domain
{
    public sealed class CraftedNotification : IStatusNotification
    {
        public Outfit Outfit { get; set; }
    }
}
