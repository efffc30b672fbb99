using System.Collections.Generic;
using System.Linq;
using NORLAVEX.Attributes;
using NORLAVEX.Battle.Accessories;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Unit.Attributes;
using NORLAVEX.Services;
using Torderia.Messaging;
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto;
using UnityEngine;
using Booster = NORLAVEX.Network.Domain.Booster;
using BoosterSlot = NORLAVEX.Network.Domain.BoosterSlot;
using Kit = NORLAVEX.Network.Domain.Kit;
using Transform = Torderia.Messaging.Protocol.Dto.Simple.Transform;
using WeaponInfo = NORLAVEX.Battle.Weapon.DTO.WeaponInfo;

namespace NORLAVEX.Battle.Network.LiteNet.Converters
{
    /// <summary>
    /// Fills a CreatePlayerSync from a server player: identity and place, inventory, upgrades,
    /// outfits and active kits, with the unit and weapon attributes worked out by the attributes
    /// calculator. Everything kept from the player is copied, because the network message is
    /// recycled after dispatch.
    /// </summary>
    public class PlayerConverter
    {
        private readonly TinyNetWriter _writer = new TinyNetWriter();
        private readonly TinyNetReader _reader = new TinyNetReader();

        public void Convert(Player player, ref CreatePlayerSync message)
        {
            var inventory = player.Inventory;
            var upgrades = player.Upgrades.Select(upgrade => new UpgradeInfo(upgrade.DesignId, upgrade.Level)).ToList();
            var outfits = player.Outfits.Select(outfit => new OutfitInfo(outfit.DesignId, outfit.Level)).ToList();
            var kitInfos = player.ActiveKits.Select(kit => new KitInfo(kit.DesignId, kit.Type)).ToList();
            var boosterSlots = inventory.BoosterSlots.Select(ToBoosterSlot).ToArray();
            var boosters = boosterSlots.Where(slot => slot.Booster != null).Select(slot => slot.Booster).ToList();
            var activeSlot = inventory.WeaponSlots.FirstOrDefault(slot => slot.Active);

            // The unit's attributes depend on the weapon in hand; each weapon's own attributes are
            // built on the same upgrades, outfits, boosters and kit.
            AttributesCalculator.UpdateData(upgrades, outfits, boosters,
                activeSlot == null ? null : new NORLAVEX.Attributes.WeaponInfo(activeSlot.Weapon.DesignId), kitInfos.FirstOrDefault());

            message.PlayerId = player.RuntimeId;
            message.CharacterId = player.CharacterId;
            message.Name = player.CharacterName;
            message.Position = ToPosition(player.Transform);
            message.Rotation = ToRotation(player.Transform);
            message.SkinId = player.SkinId;
            message.TeamId = player.TeamId;
            message.CurrentHealth = player.CurrentHealth;
            message.IsBot = player.IsBot;
            message.Weapon = inventory.WeaponSlots.Select(slot => (IWeaponInfo) new WeaponInfo(slot.Weapon.RuntimeId,
                slot.Weapon.DesignId, slot.Weapon.ChargedAmmo,
                AttributesCalculator.GetWeaponAttributes(new NORLAVEX.Attributes.WeaponInfo(slot.Weapon.DesignId)),
                slot.Active)).ToArray();
            message.Upgrades = upgrades;
            message.Outfits = outfits;
            message.KitInfos = kitInfos;
            message.ActiveKit = player.ActiveKits.Select(Copy).FirstOrDefault();
            message.Inventory = new InventoryInfo
            {
                Ammo = inventory.AmmoSlots.GroupBy(slot => slot.DesignId).ToDictionary(group => group.Key, group => group.Sum(slot => slot.Count)),
                BoosterSlots = boosterSlots,
                MedicalKits = inventory.MedicalKits.Select(ToKit).ToArray(),
                SteamKits = inventory.SteamKits.Select(ToKit).ToArray(),
                // Grenades are the only kind of accessory.
                Accessories = inventory.Accessories.Select(accessory => (IAccessory) new Grenade(accessory.DesignId, accessory.RuntimeId)).ToArray()
            };
            message.Backpack = Copy(inventory.Backpack);
            message.Resources = Copy(inventory.Resources);
            message.UnitAttributes = AttributesCalculator.GetUnitAttributes();
        }

        /// <summary>
        /// A slot's booster is always on the wire; a cleared one (runtime id 0) means an empty slot.
        /// </summary>
        private static BoosterSlot ToBoosterSlot(Torderia.Messaging.Protocol.Dto.BoosterSlot slot)
        {
            var booster = slot.Booster;
            return new BoosterSlot
            {
                DesignId = slot.DesignId,
                Booster = booster.RuntimeId == 0 ? null : new Booster
                {
                    RuntimeId = booster.RuntimeId,
                    DesignId = booster.DesignId,
                    Quality = booster.Quality,
                    Position = ToPosition(booster.Transform),
                    Rotation = ToRotation(booster.Transform)
                }
            };
        }

        private static Kit ToKit(Torderia.Messaging.Protocol.Dto.Kit kit)
        {
            return new Kit
            {
                RuntimeId = kit.RuntimeId,
                DesignId = kit.DesignId,
                Type = kit.Type,
                Position = ToPosition(kit.Transform),
                Rotation = ToRotation(kit.Transform)
            };
        }

        /// <summary>
        /// The server's X and Y become world X and Z, with height 0.
        /// </summary>
        private static Vector3 ToPosition(Transform transform)
        {
            return new Vector3(transform.Position.X, 0, transform.Position.Y);
        }

        /// <summary>
        /// The server's rotation is the yaw about the Y axis.
        /// </summary>
        private static Vector3 ToRotation(Transform transform)
        {
            return new Vector3(0, transform.Rotation, 0);
        }

        /// <summary>
        /// Copies a protocol object by writing it and reading it back into a new one.
        /// </summary>
        private T Copy<T>(T source) where T : NetObject, new()
        {
            _writer.Reset();
            source.Serialize(_writer);
            _reader.SetBytes(_writer.Data, 0, _writer.Length);
            var copy = new T();
            copy.Deserialize(_reader);
            return copy;
        }
    }
}
