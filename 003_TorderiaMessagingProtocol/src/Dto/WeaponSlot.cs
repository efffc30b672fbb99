/*
 * Holds one weapon slot. An active flag is written before the slot's Weapon, which is created with
 * the slot and is serialized, read and cleared in place rather than replaced.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol.Dto
{
    public class WeaponSlot : NetObject
    {
        public bool Active { get; set; }
        public Weapon Weapon { get; } = new Weapon();

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(Active);
            Weapon.Serialize(writer);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            Active = reader.ReadBool();
            Weapon.Deserialize(reader);
        }

        protected override void OnClear()
        {
            Active = default;
            Weapon.Clear();
        }
    }
}
