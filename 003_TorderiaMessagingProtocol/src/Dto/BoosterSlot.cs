/*
 * Pairs a slot design with a nested Booster that it owns and serializes inline, right after the
 * slot's own integer.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol.Dto
{
    public class BoosterSlot : NetObject
    {
        public int DesignId { get; set; }
        /// <summary>
        /// This instance is created once and never replaced, so Clear and Deserialize reuse it in
        /// place.
        /// </summary>
        public Booster Booster { get; } = new Booster();

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(DesignId);

            Booster.Serialize(writer);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            DesignId = reader.ReadInt();

            Booster.Deserialize(reader);
        }

        protected override void OnClear()
        {
            DesignId = 0;

            Booster.Clear();
        }
    }
}
