/*
 * Adds a leading player id to the UseKitBegin layout: the player id, the runtime id, then the kit
 * kind as one byte.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace Torderia.Messaging.Protocol
{
    public class UseKitBeginSync : NetMessage
    {
        public override MessageId Id => MessageId.UseKitBeginSync;
        public int PlayerId { get; set; }
        public int RuntimeId { get; set; }
        public KitType Type { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(PlayerId);
            writer.Write(RuntimeId);
            writer.Write((byte)Type);
        }

        /// <summary>
        /// Reads two ints and then a byte, in write order.
        /// </summary>
        protected override void OnDeserialize(TinyNetReader reader)
        {
            PlayerId = reader.ReadInt();
            RuntimeId = reader.ReadInt();
            Type = (KitType)reader.ReadByte();
        }

        /// <summary>
        /// Resets both ids to zero and the kind to Medical, as UseKitBegin does.
        /// </summary>
        protected override void OnClear()
        {
            PlayerId = 0;
            RuntimeId = 0;
            Type = KitType.Medical;
        }
    }
}
