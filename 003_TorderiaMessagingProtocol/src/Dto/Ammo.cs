/*
 * Describes an ammo stack by design and count. Both integers are written before the GameObject
 * base fields and read back in the same order.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Base;

namespace Torderia.Messaging.Protocol.Dto
{
    public class Ammo : GameObject
    {
        public int DesignId { get; set; }
        public int Count { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(DesignId);
            writer.Write(Count);
            base.OnSerialize(writer);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            DesignId = reader.ReadInt();
            Count = reader.ReadInt();
            base.OnDeserialize(reader);
        }

        /// <summary>
        /// Clearing zeroes the stack before the base resets its own state, so a reused instance
        /// starts empty.
        /// </summary>
        protected override void OnClear()
        {
            DesignId = 0;
            Count = 0;
            base.OnClear();
        }
    }
}
