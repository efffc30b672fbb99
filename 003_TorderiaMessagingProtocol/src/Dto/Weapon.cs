/*
 * Describes a weapon as a game object by its design id and its charged ammo. Both are written as
 * ints before the base GameObject fields and read back in the same order, and OnClear zeroes both
 * before clearing the base.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Base;

namespace Torderia.Messaging.Protocol.Dto
{
    public class Weapon : GameObject
    {
        public int DesignId { get; set; }
        public int ChargedAmmo { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(DesignId);
            writer.Write(ChargedAmmo);
            base.OnSerialize(writer);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            DesignId = reader.ReadInt();
            ChargedAmmo = reader.ReadInt();
            base.OnDeserialize(reader);
        }

        protected override void OnClear()
        {
            DesignId = default;
            ChargedAmmo = default;
            base.OnClear();
        }
    }
}
