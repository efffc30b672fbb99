/*
 * Carries the same runtime id as UseAccessoryBegin, prefixed by a player id; both are integers
 * written and read in that order.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
    public class UseAccessoryBeginSync : NetMessage
    {
        public override MessageId Id => MessageId.UseAccessoryBeginSync;
        public int PlayerId { get; set; }
        public int RuntimeId { get; set; }

        protected override void OnSerialize(TinyNetWriter writer)
        {
            writer.Write(PlayerId);
            writer.Write(RuntimeId);
        }

        /// <summary>
        /// Reads the player id first, then the runtime id, mirroring OnSerialize.
        /// </summary>
        protected override void OnDeserialize(TinyNetReader reader)
        {
            PlayerId = reader.ReadInt();
            RuntimeId = reader.ReadInt();
        }

        /// <summary>
        /// Clearing zeroes both ids.
        /// </summary>
        protected override void OnClear()
        {
            PlayerId = 0;
            RuntimeId = 0;
        }
    }
}
