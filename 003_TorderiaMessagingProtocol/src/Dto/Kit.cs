/*
 * Describes a kit item held as a GameObject: its design and its kind, written before the base
 * fields, with the kind squeezed into one byte.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Base;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace Torderia.Messaging.Protocol.Dto
{
    public class Kit : GameObject
    {
        public int DesignId { get; set; }
        public KitType Type { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(DesignId);
            writer.Write((byte)Type);
            base.OnSerialize(writer);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            DesignId = reader.ReadInt();
            Type = (KitType)reader.ReadByte();
            base.OnDeserialize(reader);
        }

        /// <summary>
        /// Medical is the reset kind, matching ActiveKit and the kit messages in this protocol.
        /// </summary>
        protected override void OnClear()
        {
            DesignId = 0;
            Type = KitType.Medical;
            base.OnClear();
        }
    }
}
