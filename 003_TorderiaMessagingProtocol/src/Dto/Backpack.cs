/*
 * Sends a backpack's design identifier, followed by the GameObject base fields.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Base;

namespace Torderia.Messaging.Protocol.Dto
{
    public class Backpack : GameObject
    {
        public int DesignId { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(DesignId);
            base.OnSerialize(writer);
        }

        /// <summary>
        /// Reads the design identifier before handing the reader to the base, matching OnSerialize;
        /// swapping these would shift every value that follows.
        /// </summary>
        protected override void OnDeserialize(TinyNetReader reader)
        {
            DesignId = reader.ReadInt();
            base.OnDeserialize(reader);
        }

        protected override void OnClear()
        {
            DesignId = 0;
            base.OnClear();
        }
    }
}
