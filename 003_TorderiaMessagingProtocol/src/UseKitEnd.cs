/*
 * A message carrying a runtime id, a kit kind and a canceled flag, written as an int, a byte and a
 * bool.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace Torderia.Messaging.Protocol
{
    public class UseKitEnd : NetMessage
    {
        public override MessageId Id => MessageId.UseKitEnd;
        public int RuntimeId { get; set; }
        public KitType Type { get; set; }
        public bool Canceled { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(RuntimeId);
            writer.Write((byte)Type);
            writer.Write(Canceled);
        }

        /// <summary>
        /// Reads int, byte, bool in write order; reading the flag before the kind would swap their
        /// bytes.
        /// </summary>
        protected override void OnDeserialize(TinyNetReader reader)
        {
            RuntimeId = reader.ReadInt();
            Type = (KitType)reader.ReadByte();
            Canceled = reader.ReadBool();
        }

        /// <summary>
        /// A cleared instance is id zero, Medical and not canceled.
        /// </summary>
        protected override void OnClear()
        {
            RuntimeId = 0;
            Type = KitType.Medical;
            Canceled = false;
        }
    }
}
