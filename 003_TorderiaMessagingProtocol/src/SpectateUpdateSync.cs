/*
 * A message carrying a collection of TargetSpectators entries as its whole payload. Because the
 * property is get-only, the same collection is reused across Clear and Deserialize.
 */
using Torderia.Messaging.IO;
using Torderia.Messaging.Protocol.Dto;

namespace Torderia.Messaging.Protocol
{
    public class SpectateUpdateSync : NetMessage
    {
        public override MessageId Id => MessageId.SpectateUpdateSync;

        public NetCollection<TargetSpectators> Spectators { get; } = new NetCollection<TargetSpectators>();

        protected override void OnSerialize(TinyNetWriter writer)
        {
            Spectators.Serialize(writer);
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
            Spectators.Deserialize(reader);
        }

        /// <summary>
        /// Empties the collection instead of replacing it.
        /// </summary>
        protected override void OnClear()
        {
            Spectators.Clear();
        }
    }
}
