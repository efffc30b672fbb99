/*
 * Sends a world object's design and current health as two integers that precede the GameObject
 * base fields.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto.Base;

namespace Torderia.Messaging.Protocol.Dto
{
    public class InteractiveObject : GameObject
    {
        public int DesignId { get; set; }
        public int CurrentHealth { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(DesignId);
            writer.Write(CurrentHealth);

            base.OnSerialize(writer);
        }

        /// <summary>
        /// Reads both integers before the base so the stream stays aligned with OnSerialize.
        /// </summary>
        protected override void OnDeserialize(TinyNetReader reader)
        {
            DesignId = reader.ReadInt();
            CurrentHealth = reader.ReadInt();

            base.OnDeserialize(reader);
        }

        /// <summary>
        /// Zero design and zero health are the reset values, applied before the base clears its own
        /// state.
        /// </summary>
        protected override void OnClear()
        {
            DesignId = 0;
            CurrentHealth = 0;

            base.OnClear();
        }
    }
}
