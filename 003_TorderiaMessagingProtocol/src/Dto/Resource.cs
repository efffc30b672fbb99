/*
 * Describes a resource item in the game world by its design id and a ResourceType, written as an
 * int and a single byte and followed by the base GameObject fields. Reading mirrors that order,
 * and OnClear resets both fields before clearing the base.
 */
using System;
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Base;
using Torderia.Messaging.Protocol.Dto.Enums;


namespace Torderia.Messaging.Protocol.Dto
{
    public class Resource : GameObject
    {
        public int DesignId { get; set; }
        public ResourceType Type { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(DesignId);
            writer.Write((Byte) Type);
            base.OnSerialize(writer);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            DesignId = reader.ReadInt();
            Type = (ResourceType) reader.ReadByte();
            base.OnDeserialize(reader);
        }

        protected override void OnClear()
        {
            DesignId = default;
            Type = default;
            base.OnClear();
        }
    }
}
