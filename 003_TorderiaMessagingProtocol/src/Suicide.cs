/*
 * A message with no fields of its own: all three overrides are empty, and its meaning comes from
 * its Suicide MessageId alone.
 */
using Torderia.Messaging.IO;

namespace Torderia.Messaging.Protocol
{
    public class Suicide : NetMessage
    {
        public override MessageId Id => MessageId.Suicide;

        protected override void OnSerialize(TinyNetWriter writer)
        {
        }

        protected override void OnDeserialize(TinyNetReader reader)
        {
        }

        protected override void OnClear()
        {
        }
    }
}
