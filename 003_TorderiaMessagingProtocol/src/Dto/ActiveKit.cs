/*
 * Holds a kit currently in effect: its design, its kind and how long it lasts. These are
 * serialized directly on NetObject, with no base fields after them.
 */
using System;
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace Torderia.Messaging.Protocol.Dto
{
    public class ActiveKit : NetObject
    {
        public int DesignId { get; set; }
        public KitType Type { get; set; }
        public TimeSpan Lifetime { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(DesignId);
            // The kit kind travels as one byte, so it round-trips only for enum values from 0 to
            // 255.
            writer.Write((byte)Type);
            writer.Write(Lifetime);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            DesignId = reader.ReadInt();
            Type = (KitType)reader.ReadByte();
            Lifetime = reader.ReadTimeSpan();
        }

        protected override void OnClear()
        {
            DesignId = 0;
            Type = KitType.Medical;
            Lifetime = TimeSpan.Zero;
        }
    }
}
