/*
 * Abstract holder for the items inside a game object, grouped into eight typed NetCollections.
 * They are serialized, deserialized and cleared in one fixed order, before the GameObject base
 * fields. Box derives from Container and also appears in Boxes, so containers can nest inside one
 * another.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Base;

namespace Torderia.Messaging.Protocol.Dto
{
    public abstract class Container : GameObject
    {
        /// <summary>
        /// Every collection is get-only, so a reset empties these collections rather than swapping
        /// them out.
        /// </summary>
        public NetCollection<Accessory> Accessories { get; } = new NetCollection<Accessory>();
        public NetCollection<Ammo> Ammos { get; } = new NetCollection<Ammo>();
        public NetCollection<Backpack> Backpacks { get; } = new NetCollection<Backpack>();
        public NetCollection<Booster> Boosters { get; } = new NetCollection<Booster>();
        public NetCollection<Box> Boxes { get; } = new NetCollection<Box>();
        public NetCollection<Kit> Kits { get; } = new NetCollection<Kit>();
        public NetCollection<Resource> Resources { get; } = new NetCollection<Resource>();
        public NetCollection<Weapon> Weapons { get; } = new NetCollection<Weapon>();

        /// <summary>
        /// The reader side walks the collections in exactly this order; inserting or reordering one
        /// changes the wire format for every Container subclass.
        /// </summary>
        protected override void OnSerialize(TinyNetWriter writer)
        {
            Accessories.Serialize(writer);
            Ammos.Serialize(writer);
            Backpacks.Serialize(writer);
            Boosters.Serialize(writer);
            Boxes.Serialize(writer);
            Kits.Serialize(writer);
            Resources.Serialize(writer);
            Weapons.Serialize(writer);

            base.OnSerialize(writer);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            Accessories.Deserialize(reader);
            Ammos.Deserialize(reader);
            Backpacks.Deserialize(reader);
            Boosters.Deserialize(reader);
            Boxes.Deserialize(reader);
            Kits.Deserialize(reader);
            Resources.Deserialize(reader);
            Weapons.Deserialize(reader);

            base.OnDeserialize(reader);
        }

        protected override void OnClear()
        {
            Accessories.Clear();
            Ammos.Clear();
            Backpacks.Clear();
            Boosters.Clear();
            Boxes.Clear();
            Kits.Clear();
            Resources.Clear();
            Weapons.Clear();

            base.OnClear();
        }
    }
}
