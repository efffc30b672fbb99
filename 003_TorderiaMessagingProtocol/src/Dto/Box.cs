/*
 * Extends Container with a box kind and an opened flag, both written before all of Container's
 * collections and the base fields.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace Torderia.Messaging.Protocol.Dto
{
    public class Box : Container
    {
        public BoxType Type { get; set; }
        public bool Opened { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            // The kind is narrowed to one byte, and the flag follows it.
            writer.Write((byte)Type);
            writer.Write(Opened);

            base.OnSerialize(writer);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            Type = (BoxType)reader.ReadByte();
            Opened = reader.ReadBool();

            base.OnDeserialize(reader);
        }

        protected override void OnClear()
        {
            // Loot is the reset kind for a cleared box.
            Type = BoxType.Loot;
            Opened = false;

            base.OnClear();
        }
    }
}
