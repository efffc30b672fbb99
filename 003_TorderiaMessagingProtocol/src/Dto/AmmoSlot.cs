/*
 * Holds the same design-and-count pair as Ammo, but is built on NetObject directly, so its wire
 * form ends after the two integers with no base fields.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol.Dto
{
    public class AmmoSlot : NetObject
    {
        public int DesignId { get; set; }
        public int Count { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(DesignId);
            writer.Write(Count);
        }

        /// <summary>
        /// Reads in write order: design, then count.
        /// </summary>
        protected override void OnDeserialize(TinyNetReader reader)
        {
            DesignId = reader.ReadInt();
            Count = reader.ReadInt();
        }

        protected override void OnClear()
        {
            DesignId = 0;
            Count = 0;
        }
    }
}
