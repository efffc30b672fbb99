/*
 * Describes a player as a game object with identity, team, health, a bot flag, kits, upgrades,
 * outfits and inventory, and turns it into a byte stream and back. OnSerialize writes the scalar
 * fields, then each nested collection and the inventory, then hands off to the base GameObject.
 * OnDeserialize reads in exactly that order, so the two methods must change together. The nested
 * objects are created once with the player and OnClear empties them rather than replacing them, so
 * one Player instance can be cleared and filled again. The inner UpgradeInfo, OutfitInfo and
 * InventoryInfo classes follow the same write, read and clear pattern.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Base;

namespace Torderia.Messaging.Protocol.Dto
{
    public class Player : GameObject
    {
        public string CharacterId { get; set; }
        public string CharacterName { get; set; }
        public int SkinId { get; set; }
        public int TeamId { get; set; }
        public int CurrentHealth { get; set; }
        public bool IsBot { get; set; }
        /// <summary>
        /// Get-only and built with the player, so callers hold the same collection for the object's
        /// whole life, and OnClear empties it instead of swapping in a new one.
        /// </summary>
        public NetCollection<ActiveKit> ActiveKits { get; } = new NetCollection<ActiveKit>();
        public NetCollection<UpgradeInfo> Upgrades { get; } = new NetCollection<UpgradeInfo>();
        public NetCollection<OutfitInfo> Outfits { get; } = new NetCollection<OutfitInfo>();
        public InventoryInfo Inventory { get; } = new InventoryInfo();

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(CharacterId);
            writer.Write(CharacterName);
            writer.Write(SkinId);
            writer.Write(TeamId);
            writer.Write(CurrentHealth);
            writer.Write(IsBot);

            ActiveKits.Serialize(writer);
            Upgrades.Serialize(writer);
            Outfits.Serialize(writer);
            Inventory.Serialize(writer);

            // Base fields come after all player fields in the stream, and a reader must consume
            // them in that position.
            base.OnSerialize(writer);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            CharacterId = reader.ReadString();
            CharacterName = reader.ReadString();
            SkinId = reader.ReadInt();
            TeamId = reader.ReadInt();
            CurrentHealth = reader.ReadInt();
            IsBot = reader.ReadBool();

            // Reads back into the same instances that OnSerialize wrote from, in the same order:
            // kits, upgrades, outfits, then inventory.
            ActiveKits.Deserialize(reader);
            Upgrades.Deserialize(reader);
            Outfits.Deserialize(reader);
            Inventory.Deserialize(reader);

            base.OnDeserialize(reader);
        }

        /// <summary>
        /// Resets every scalar to its default and empties each nested object, which leaves the
        /// instance ready to be filled again.
        /// </summary>
        protected override void OnClear()
        {
            CharacterId = default;
            CharacterName = default;
            SkinId = default;
            TeamId = default;
            CurrentHealth = default;
            IsBot = default;

            ActiveKits.Clear();
            Upgrades.Clear();
            Outfits.Clear();
            Inventory.Clear();

            base.OnClear();
        }

        /// <summary>
        /// Upgrade and outfit entries share one layout, DesignId followed by Level, and both are
        /// written as ints.
        /// </summary>
        public class UpgradeInfo : NetObject
        {
            public int DesignId { get; set; }
            public int Level { get; set; }

            protected override void OnSerialize(TinyNetWriter writer)
            {
                writer.Write(DesignId);
                writer.Write(Level);
            }

            protected override void OnDeserialize(TinyNetReader reader)
            {
                DesignId = reader.ReadInt();
                Level = reader.ReadInt();
            }

            protected override void OnClear()
            {
                DesignId = default;
                Level = default;
            }
        }

        public class OutfitInfo : NetObject
        {
            public int DesignId { get; set; }
            public int Level { get; set; }

            protected override void OnSerialize(TinyNetWriter writer)
            {
                writer.Write(DesignId);
                writer.Write(Level);
            }

            protected override void OnDeserialize(TinyNetReader reader)
            {
                DesignId = reader.ReadInt();
                Level = reader.ReadInt();
            }

            protected override void OnClear()
            {
                DesignId = default;
                Level = default;
            }
        }

        /// <summary>
        /// Groups the player's carried items, whose eight parts are written and read in one fixed
        /// order: backpack, ammo, boosters, weapons, medical kits, steam kits, accessories, then
        /// resources.
        /// </summary>
        public class InventoryInfo : NetObject
        {
            public Backpack Backpack { get; } = new Backpack();
            public NetCollection<AmmoSlot> AmmoSlots { get; } = new NetCollection<AmmoSlot>();
            public NetCollection<BoosterSlot> BoosterSlots { get; } = new NetCollection<BoosterSlot>();
            public NetCollection<WeaponSlot> WeaponSlots { get; } = new NetCollection<WeaponSlot>();
            /// <summary>
            /// Medical and steam kits share the Kit type, so only their position in the stream
            /// tells them apart. Swapping these two lines in one method but not in the other would
            /// swap the lists.
            /// </summary>
            public NetCollection<Kit> MedicalKits { get; } = new NetCollection<Kit>();
            public NetCollection<Kit> SteamKits { get; } = new NetCollection<Kit>();
            public NetCollection<Accessory> Accessories { get; } = new NetCollection<Accessory>();
            public NetCollection<Resource> Resources { get; } = new NetCollection<Resource>();

            protected override void OnSerialize(TinyNetWriter writer)
            {
                Backpack.Serialize(writer);
                AmmoSlots.Serialize(writer);
                BoosterSlots.Serialize(writer);
                WeaponSlots.Serialize(writer);
                MedicalKits.Serialize(writer);
                SteamKits.Serialize(writer);
                Accessories.Serialize(writer);
                Resources.Serialize(writer);
            }

            protected override void OnDeserialize(TinyNetReader reader)
            {
                Backpack.Deserialize(reader);
                AmmoSlots.Deserialize(reader);
                BoosterSlots.Deserialize(reader);
                WeaponSlots.Deserialize(reader);
                MedicalKits.Deserialize(reader);
                SteamKits.Deserialize(reader);
                Accessories.Deserialize(reader);
                Resources.Deserialize(reader);
            }

            protected override void OnClear()
            {
                Backpack.Clear();
                AmmoSlots.Clear();
                BoosterSlots.Clear();
                WeaponSlots.Clear();
                MedicalKits.Clear();
                SteamKits.Clear();
                Accessories.Clear();
                Resources.Clear();
            }
        }
    }
}
