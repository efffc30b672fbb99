using System.Collections.Generic;
using NORLAVEX.Attributes;
using NORLAVEX.Battle.Unit.Attributes;
using Torderia.Messaging.Protocol.Dto;
using UnityEngine;

namespace NORLAVEX.Battle.Signals.Domain
{
    /// <summary>
    /// Everything needed to build one player's unit, copied from the server's player snapshot so
    /// it outlives the pooled message.
    /// </summary>
    public sealed class UnitProfile
    {
        public int PlayerId { get; set; }
        public string CharacterId { get; set; }
        public string Name { get; set; }
        public int TeamId { get; set; }
        public int SkinId { get; set; }
        public float Health { get; set; }
        public Vector3 Position { get; set; }
        public Vector3 Rotation { get; set; }
        public IWeaponInfo[] Weapons { get; set; }
        public IEnumerable<OutfitInfo> Outfits { get; set; }
        public IEnumerable<UpgradeInfo> Upgrades { get; set; }
        public ActiveKit ActiveKit { get; set; }
        public IInventoryInfo Inventory { get; set; }

        /// <summary>
        /// The design id of the backpack the player carries.
        /// </summary>
        public int BackpackId { get; set; }
        public UnitAttributes UnitAttributes { get; set; }
    }
}
