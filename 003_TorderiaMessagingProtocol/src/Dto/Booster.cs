/*
 * Carries a booster's design and quality as two integers, placed before the GameObject base fields
 * on the wire.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Base;

namespace Torderia.Messaging.Protocol.Dto
{
    public class Booster : GameObject
    {
        public int DesignId { get; set; }
        public int Quality { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(DesignId);
            writer.Write(Quality);
            base.OnSerialize(writer);
        }

        /// <summary>
        /// Quality must be read second because OnSerialize writes it right after DesignId.
        /// </summary>
        protected override void OnDeserialize(TinyNetReader reader)
        {
            DesignId = reader.ReadInt();
            Quality = reader.ReadInt();
            base.OnDeserialize(reader);
        }

        /// <summary>
        /// A cleared booster has design and quality set to zero.
        /// </summary>
        protected override void OnClear()
        {
            DesignId = 0;
            Quality = 0;
            base.OnClear();
        }
    }
}
