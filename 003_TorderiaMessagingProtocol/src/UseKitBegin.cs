/*
 * A message pairing a runtime id with a KitType; the id is an int and the kind is narrowed to one
 * byte.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace Torderia.Messaging.Protocol
{
    public class UseKitBegin : NetMessage
    {
        public override MessageId Id => MessageId.UseKitBegin;
        public int RuntimeId { get; set; }
        public KitType Type { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(RuntimeId);
            writer.Write((byte)Type);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            RuntimeId = reader.ReadInt();
            // Casting back from the byte restores the enum only if its value fit in 0 to 255 when
            // it was written.
            Type = (KitType)reader.ReadByte();
        }

        protected override void OnClear()
        {
            RuntimeId = 0;
            Type = KitType.Medical;
        }
    }
}
