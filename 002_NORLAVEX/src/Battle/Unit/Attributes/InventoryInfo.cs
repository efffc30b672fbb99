/*
 * Settable implementation of IInventoryInfo: callers assign each property, and nothing here fills
 * defaults or checks for null.
 */
using System.Collections.Generic;
using NORLAVEX.Battle.Accessories;
using NORLAVEX.Network.Domain;

namespace NORLAVEX.Battle.Unit.Attributes
{
    /// <summary>
    /// Plain holder of a created player's starting inventory.
    /// </summary>
    public class InventoryInfo : IInventoryInfo
    {
        /// <summary>
        /// Maps an ammo design id to its round count; a duplicate id cannot occur.
        /// </summary>
        public Dictionary<int, int> Ammo { get; set; }

        public BoosterSlot[] BoosterSlots { get; set; }

        public Kit[] MedicalKits { get; set; }

        public Kit[] SteamKits { get; set; }

        public IAccessory[] Accessories { get; set; }
    }
}
