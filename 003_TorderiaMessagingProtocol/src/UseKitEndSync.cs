/*
 * Carries the same body as UseKitEnd behind a leading player id: two ints, the kind as one byte,
 * then the canceled flag.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace Torderia.Messaging.Protocol
{
    public class UseKitEndSync : NetMessage
    {
        public override MessageId Id => MessageId.UseKitEndSync;
        public int PlayerId { get; set; }
        public int RuntimeId { get; set; }
        public KitType Type { get; set; }
        public bool Canceled { get; set; }

        /// <summary>
        /// Unlike UseAccessoryEndSync, there is no position or delay; the kind byte sits between
        /// the ids and the flag.
        /// </summary>
        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(PlayerId);
            writer.Write(RuntimeId);
            writer.Write((byte)Type);
            writer.Write(Canceled);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            PlayerId = reader.ReadInt();
            RuntimeId = reader.ReadInt();
            Type = (KitType)reader.ReadByte();
            Canceled = reader.ReadBool();
        }

        /// <summary>
        /// Zeroes both ids, resets the kind to Medical and clears the flag.
        /// </summary>
        protected override void OnClear()
        {
            PlayerId = 0;
            RuntimeId = 0;
            Type = KitType.Medical;
            Canceled = false;
        }
    }
}
