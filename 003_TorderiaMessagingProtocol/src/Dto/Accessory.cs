/*
 * Carries an accessory item's design identifier over the wire, written ahead of whatever fields
 * the GameObject base adds.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Base;

namespace Torderia.Messaging.Protocol.Dto
{
    public class Accessory : GameObject
    {
        public int DesignId { get; set; }

        /// <summary>
        /// The class's own field goes first and the base follows, so OnDeserialize must read in
        /// this same order.
        /// </summary>
        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(DesignId);
            base.OnSerialize(writer);
        }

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
